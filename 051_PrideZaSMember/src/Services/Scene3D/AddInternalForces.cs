/*
 * Builds internal-force diagrams for the 1D members of the current substructure and adds them to a
 * 3D scene data model, either for the selected load case or as an envelope over all load cases.
 * Both paths pick a result file per load case through GetResultFiles, point the analysis model at
 * it, read it with SolverK2Files, and then walk design members, their 1D members, their elements
 * and the FEM elements meshed from each element. Each result sample is mapped to a distance along
 * the member and turned into a signed value by GetForceValue, and zero-force points pad stretches
 * that no FEM element covers. The largest absolute value is gathered in
 * setup.ResultsSettings.MaxValue and applied as a shared range only once every layer exists, so
 * all diagrams share one scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Common;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure;
using AnalysisModel;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMember.Services.Scene3D
{
    /// <summary>
    /// Adds internal forces of the members to the scene3D.
    /// </summary>
    public class AddInternalForces : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Updates scene3D panel with internal forces of the current load case.
        /// </summary>
        internal static void AddForcesForCurrentLoad(IPresentationData data, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel dataModel, List<CI.DataModel.IModelItem> modelItems, AnalysisModel.IAnalysisModel analysisModel)
        {
            // Looks up the substructure for the current path. If the lookup finds nothing, or the
            // substructure has no model, the method adds nothing to the scene.
            data.Store.GetContainer<ISubStructure>().TryGetStructuralItem(data.PathType, out ISubStructure subStructure);
            if (subStructure?.GetModel() != null)
            {
                // Without an analysis model there is no mesh or node data to place results on, so
                // the method returns before reading any results.
                if (analysisModel == null)
                {
                    return;
                }

                FemResults femResults = data.GridWidth.GetResult();

                // Finds the load case whose Id matches the current load Id in the setup.
                // FirstOrDefault yields null when none matches, and then nothing is drawn.
                ILoadCase loadCase = (data.GetModel() as ISteelStructureModel).Loading.LoadCases.FirstOrDefault(lc => lc.Id == setup.Loading.CurrentLoadId);
                if (loadCase != null)
                {
                    // Passed to GetResultsValues for every FEM element; it stays 0 because each
                    // result file read here belongs to a single load case.
                    int loadIndex = 0;
                    string fileName = string.Empty;
                    // The primary view always uses the Fe result set. Any other view uses the
                    // analysis type chosen in the local UI setup.
                    SolverAnalysisType analysisType = data.SelectedViewType != SelectedViewEnum.PrimaryView ? data.GetUiLocalSetup().AnalysisType.ToSolverAnalysisType() : SolverAnalysisType.Fe;
                    // Null when the analysis type is not one GetResultFiles maps, and then nothing
                    // is drawn. The dictionary is keyed by load case Id.
                    IDictionary<int, string> resultFiles = GetResultFiles(analysisType, femResults);
                    if (resultFiles != null)
                    {
                        if (resultFiles.TryGetValue(loadCase.Id, out fileName))
                        {
                            // The file name is handed to the analysis model before InitPath, and
                            // InitPath must succeed before SolverK2Files.Read can load results
                            // from it. If InitPath fails, the method stops without drawing.
                            analysisModel.AddArguments(fileName);

                            if (analysisModel.InitPath(out ISolverStatus status))
                            {
                                // The reader stays open through the whole member loop and is
                                // closed only once every member has been read.
                                SolverK2Files solverK2Files = new SolverK2Files();
                                solverK2Files.Read(analysisModel);

                                // Every layer is collected here first and added to the scene only
                                // after the loop, because the shared MaxValue is final only then.
                                List<ResultsBeamDrawData3D> forceLayers = new List<GALVENO.Results.ResultsBeamDrawData3D>();

                                // Fallback property with empty names, used when PositiveDirection
                                // is false or the selected force matches no case below. The switch
                                // only chooses the gradient, the -1 or 1 argument and the local
                                // graph direction.
                                IResultsProperty resultsProperty = new ResultsProperty("", "", 0, ColorGradient.Rainbow1, -1f, GraphDirection.LocalZ);

                                if (data.GetUiLocalSetup().PositiveDirection())
                                {
                                    string name = data.GetUiLocalSetup().AsInternalForces().ToString();

                                    // Qx and Nn share one setup, and Mz and My get identical
                                    // arguments, so only Qy, Tn and these pairs differ.
                                    switch (data.GetUiLocalSetup().AsInternalForces())
                                    {
                                        case InternalForces1D.Qx:
                                        case InternalForces1D.Nn:
                                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow1, -1f, GraphDirection.LocalZ);
                                            break;
                                        case InternalForces1D.Qy:
                                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow1, -1f, GraphDirection.LocalY);
                                            break;
                                        case InternalForces1D.Mz:
                                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow2, 1f, GraphDirection.LocalZ);
                                            break;
                                        case InternalForces1D.My:
                                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow2, 1f, GraphDirection.LocalZ);
                                            break;
                                        case InternalForces1D.Tn:
                                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow2, -1f, GraphDirection.LocalY);
                                            break;
                                    }
                                }

                                // Members and proxy items are walked as one sequence, so proxy
                                // items get diagrams exactly like ordinary design members.
                                foreach (IDesignMemberInSubStructure designMember in subStructure.GetModel().Members.Concat<IDesignMemberInSubStructure>(subStructure.GetModel().ProxyItems))
                                {
                                    foreach (IMember1D member in designMember.Member.GetMember1Ds())
                                    {
                                        double memberLength = member.Geometry.Length;
                                        // The member builds an empty layer from the analysis model
                                        // and FEM options. It is then drawn in black in both
                                        // directions before any points are added.
                                        ResultsBeamDrawData3D forcesLayer = member.GetForcesBeamLayer(analysisModel, femResults.Options, resultsProperty, false);
                                        forcesLayer.Direction = InternalForceDirection.Both;
                                        forcesLayer.LineColor = Colors.Black;
                                        forcesLayer.PositiveColor = Colors.Black;
                                        forcesLayer.NegativeColor = Colors.Black;
                                        forcesLayer.PositiveColor = Colors.Black;
                                        // Starting the minimum at double.MaxValue means the first
                                        // Math.Min against a real value always replaces it.
                                        forcesLayer.MinValue = double.MaxValue;

                                        // Every element of the member adds its own run of points.
                                        // Positions are measured from the member start in length
                                        // units, so runs from later elements continue further
                                        // along the same layer.
                                        foreach (IElement1D element in member.Elements)
                                        {
                                            //position on 1d
                                            double startPosition = 0;
                                            // TryPointPosition gives the relative position, 0 to
                                            // 1, of the element's end points on the member
                                            // geometry within a 0.0001 tolerance. Multiplying by
                                            // the member length turns it into a distance.
                                            member.Geometry.TryPointPosition(element.Segment.StartPoint, out startPosition, 0.0001);
                                            double endPosition = 0;
                                            member.Geometry.TryPointPosition(element.Segment.EndPoint, out endPosition, 0.0001);
                                            // For example, a 6 m member with an element starting
                                            // at relative 0.5 starts drawing at 3 m.
                                            double drawPosition = startPosition * memberLength;
                                            double segmentLength = element.Segment.Length;
                                            // The FEM elements meshed from this element, taken in
                                            // the order the mesh returns them. drawPosition moves
                                            // forward by one FEM length after each of them.
                                            IList<IFemElement1D> femElements = analysisModel.Mesh.GetElements1D(element.Id);
                                            bool first = true;
                                            double ratio = 1;

                                            foreach (IFemElement1D femElement in femElements)
                                            {
                                                // This block runs once per element, on its first FEM
                                                // element only. The ratio and offset it computes
                                                // apply to every FEM element of the element.
                                                if (first)
                                                {
                                                    IPoint3D beginPoint = analysisModel.Nodes.GetPoint(femElement.BeginNode);
                                                    IPoint3D endPoint = analysisModel.Nodes.GetPoint(femElement.EndNode);
                                                    // A plane through the first FEM element's begin
                                                    // node, with its normal along the segment direction,
                                                    // cuts the segment where that node projects onto it.
                                                    Plane3D plane = new Plane3D(beginPoint.ToMediaPoint(), element.Segment.StartPoint.ToMediaPoint() - element.Segment.EndPoint.ToMediaPoint());
                                                    PolyLine3D segmentLine = new PolyLine3D();
                                                    segmentLine.Add(element.Segment);
                                                    Tuple<IPolyLine3D, IPolyLine3D> beginSplit = segmentLine.SplitByPlane(plane);
                                                    // The same plane is moved to the end node to find
                                                    // the second cut. The normal is kept.
                                                    plane.PointOnPlane = endPoint.ToMediaPoint();
                                                    Tuple<IPolyLine3D, IPolyLine3D> endSplit = segmentLine.SplitByPlane(plane);
                                                    // If a split returns null, these defaults stay in
                                                    // place, giving ratio 1 and no leading offset.
                                                    double beginRelative = 0;
                                                    double endRelative = 1;

                                                    if (beginSplit != null)
                                                    {
                                                        // Item1 is the part of the segment before the cut,
                                                        // so the end point of its last segment is the cut
                                                        // point. Its relative position on the segment
                                                        // becomes beginRelative.
                                                        element.Segment.TryPointPosition(beginSplit.Item1.Segments.Last().EndPoint, out beginRelative, 0.0001, 0.0001, false);
                                                    }

                                                    if (endSplit != null)
                                                    {
                                                        element.Segment.TryPointPosition(endSplit.Item1.Segments.Last().EndPoint, out endRelative, 0.0001, 0.0001, false);
                                                    }

                                                    // Example: a 2 m segment cut at 0.1 and 0.6 gives
                                                    // ratio 0.5 and an offset of 0.2 m.
                                                    ratio = Math.Abs(endRelative - beginRelative);
                                                    double offset = beginRelative * segmentLength;

                                                    // If the first FEM node sits past the segment start,
                                                    // that gap is drawn as two zero-force points. The
                                                    // first one is shifted 0.0001 so it does not share
                                                    // the current position.
                                                    if (offset > 0)
                                                    {
                                                        forcesLayer.AddPointToDraw(drawPosition + 0.0001);
                                                        forcesLayer.AddPointToDraw(offset + drawPosition);
                                                        forcesLayer.AddInternalForce(0, 0);
                                                        forcesLayer.AddInternalForce(0, 0);
                                                    }
                                                    // Moves the drawing position past the gap so FEM
                                                    // results start at the first node's projected place.
                                                    drawPosition += beginRelative * segmentLength;
                                                    first = false;
                                                }

                                                // Each FEM length is scaled by the ratio from the
                                                // first FEM element before it is used to place
                                                // samples.
                                                double femLength = femElement.Length * ratio;

                                                //result layer
                                                solverK2Files.GetResultsValues(femElement, loadIndex, out IList<Tuple<float, float[]>> values);

                                                // Item1 of each sample is used as a fraction of the
                                                // scaled FEM length. For example, drawPosition 3,
                                                // femLength 0.5 and Item1 0.5 give a point at 3.25.
                                                if (values.Any())
                                                {
                                                    Tuple<float, float[]> value = values.First();
                                                    forcesLayer.AddPointToDraw((value.Item1 * femLength) + drawPosition);
                                                    double forceValue = GetForceValue(value, data.GetUiLocalSetup().AsInternalForces());
                                                    forcesLayer.AddInternalForce(0, forceValue);
                                                    // Keeps the largest absolute value over all members.
                                                    // It starts from whatever value the setup already
                                                    // holds and is not reset here.
                                                    setup.ResultsSettings.MaxValue = Math.Max(Math.Abs(forceValue), setup.ResultsSettings.MaxValue);
                                                }

                                                foreach (Tuple<float, float[]> value in values)
                                                {
                                                    forcesLayer.AddPointToDraw((value.Item1 * femLength) + drawPosition);
                                                    double forceValue = GetForceValue(value, data.GetUiLocalSetup().AsInternalForces());
                                                    forcesLayer.AddInternalForce(0, forceValue);
                                                    setup.ResultsSettings.MaxValue = Math.Max(Math.Abs(forceValue), setup.ResultsSettings.MaxValue);
                                                }
                                                // Advances to where the next FEM element begins
                                                // along the member.
                                                drawPosition += femLength;
                                            }

                                            double lastPosition = drawPosition;
                                            // The element's own end, as a distance along the
                                            // member. It can lie beyond the last FEM sample.
                                            double elementEnd = endPosition * memberLength;

                                            // Any stretch between the last FEM element and the
                                            // element end is padded with two zero-force points.
                                            // The first is offset by 0.0001 so it does not sit on
                                            // the last sample.
                                            if (lastPosition < elementEnd)
                                            {
                                                forcesLayer.AddPointToDraw(lastPosition + 0.0001);
                                                forcesLayer.AddPointToDraw(elementEnd);
                                                forcesLayer.AddInternalForce(0, 0);
                                                forcesLayer.AddInternalForce(0, 0);
                                            }
                                        }

                                        forceLayers.Add(forcesLayer);
                                    }
                                }
                                // Closes the result reader only after all members have been read
                                // from it.
                                solverK2Files.Close();

                                foreach (ResultsBeamDrawData3D forcesLayer in forceLayers)
                                {
                                    // Every layer gets the same range, from 0 to the largest
                                    // absolute value seen, so diagrams on different members are
                                    // drawn to one scale.
                                    forcesLayer.SetRange(0d, setup.ResultsSettings.MaxValue);

                                    // Each layer goes both into the scene data model and into the
                                    // caller's item list.
                                    dataModel.Add(forcesLayer);
                                    modelItems.Add(forcesLayer);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates scene3D panel with the envelopes of internal forces over all load cases.
        /// </summary>
        private void AddForcesEnvelope(IPresentationData data, ConModeler.ConnectionPlugIn.Service.Scene3D.ConSceneBuilderSetup setup, CI.DataModel.IDataModel dataModel, List<CI.DataModel.IModelItem> modelItems, IAnalysisModel analysisModel)
        {
            // Same substructure guard as the single load case path: with no model or no analysis
            // model, nothing is added.
            data.Store.GetContainer<ISubStructure>().TryGetStructuralItem(data.PathType, out ISubStructure subStructure);
            if (subStructure?.GetModel() != null)
            {
                if (analysisModel == null)
                {
                    return;
                }

                FemResults femResults = data.GridWidth.GetResult();

                // The load cases to combine come from this model, and all of them are visited
                // below.
                SyneLin.Connections.Structure.ISteelStructureModel structureModel = data.GetModel() as SyneLin.Connections.Structure.ISteelStructureModel;

                List<ResultsBeamDrawData3D> forceLayers = new List<GALVENO.Results.ResultsBeamDrawData3D>();

                // Chosen once and reused for every load case and member. The cases match those in
                // AddForcesForCurrentLoad.
                IResultsProperty resultsProperty = new ResultsProperty("", "", 0, ColorGradient.Rainbow1, -1f, GraphDirection.LocalZ);

                if (data.GetUiLocalSetup().PositiveDirection())
                {
                    string name = data.GetUiLocalSetup().AsInternalForces().ToString();

                    switch (data.GetUiLocalSetup().AsInternalForces())
                    {
                        case InternalForces1D.Qx:
                        case InternalForces1D.Nn:
                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow1, -1f, GraphDirection.LocalZ);
                            break;
                        case InternalForces1D.Qy:
                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow1, -1f, GraphDirection.LocalY);
                            break;
                        case InternalForces1D.Mz:
                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow2, 1f, GraphDirection.LocalZ);
                            break;
                        case InternalForces1D.My:
                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow2, 1f, GraphDirection.LocalZ);
                            break;
                        case InternalForces1D.Tn:
                            resultsProperty = new ResultsProperty(name, name, 0, ColorGradient.Rainbow2, -1f, GraphDirection.LocalY);
                            break;
                    }
                }

                // Envelopes are built one design member at a time. For each one, every load case
                // is read before its chosen layers are collected.
                foreach (IDesignMemberInSubStructure designMember in subStructure.GetModel().Members.Concat<IDesignMemberInSubStructure>(subStructure.GetModel().ProxyItems))
                {
                    // Keyed by 1D member. They hold, across load cases, the layer with the highest
                    // maximum and the layer with the lowest minimum for that member.
                    Dictionary<GALVENO.StructModel.Structure.IMember1D, GALVENO.Results.ResultsBeamDrawData3D> minLayers = new Dictionary<GALVENO.StructModel.Structure.IMember1D, ResultsBeamDrawData3D>();
                    Dictionary<GALVENO.StructModel.Structure.IMember1D, GALVENO.Results.ResultsBeamDrawData3D> maxLayers = new Dictionary<GALVENO.StructModel.Structure.IMember1D, ResultsBeamDrawData3D>();

                    // A load case with no result file for the chosen analysis type, or whose path
                    // fails to initialise, adds nothing to the envelope.
                    foreach (ILoadCase loadCase in structureModel.Loading.LoadCases)
                    {
                        if (loadCase != null)
                        {
                            string fileName = string.Empty;
                            // Recomputed for every load case, though it depends only on the view
                            // and the UI setup.
                            SolverAnalysisType analysisType = data.SelectedViewType != SelectedViewEnum.PrimaryView ? data.GetUiLocalSetup().AnalysisType.ToSolverAnalysisType() : SolverAnalysisType.Fe;
                            IDictionary<int, string> resultFiles = GetResultFiles(analysisType, femResults);
                            if (resultFiles != null)
                            {
                                if (resultFiles.TryGetValue(loadCase.Id, out fileName))
                                {
                                    // Each load case has its own file, so the analysis model is
                                    // pointed at it and the reader is reopened for every load case
                                    // and design member.
                                    analysisModel.AddArguments(fileName);

                                    if (analysisModel.InitPath(out ISolverStatus status))
                                    {
                                        SolverK2Files solverK2Files = new SolverK2Files();
                                        solverK2Files.Read(analysisModel);

                                        // Builds a fresh layer per 1D member for this load case,
                                        // placing points exactly as in AddForcesForCurrentLoad.
                                        foreach (IMember1D member in designMember.Member.GetMember1Ds())
                                        {
                                            double memberLength = member.Geometry.Length;
                                            ResultsBeamDrawData3D forcesLayer = member.GetForcesBeamLayer(analysisModel, femResults.Options, resultsProperty, false);
                                            forcesLayer.Direction = InternalForceDirection.Both;
                                            forcesLayer.LineColor = Colors.Black;
                                            forcesLayer.PositiveColor = Colors.Black;
                                            forcesLayer.NegativeColor = Colors.Black;
                                            forcesLayer.PositiveColor = Colors.Black;
                                            forcesLayer.MinValue = double.MaxValue;

                                            foreach (IElement1D element in member.Elements)
                                            {
                                                //position on 1d
                                                double startPosition = 0;
                                                member.Geometry.TryPointPosition(element.Segment.StartPoint, out startPosition, 0.0001);
                                                double endPosition = 0;
                                                member.Geometry.TryPointPosition(element.Segment.EndPoint, out endPosition, 0.0001);
                                                double drawPosition = startPosition * memberLength;
                                                double segmentLength = element.Segment.Length;
                                                IList<IFemElement1D> femElements = analysisModel.Mesh.GetElements1D(element.Id);
                                                bool first = true;
                                                double ratio = 1;

                                                // The same first-FEM-element plane cuts, ratio and
                                                // leading gap as in the single load case path.
                                                foreach (IFemElement1D femElement in femElements)
                                                {
                                                    if (first)
                                                    {
                                                        IPoint3D beginPoint = analysisModel.Nodes.GetPoint(femElement.BeginNode);
                                                        IPoint3D endPoint = analysisModel.Nodes.GetPoint(femElement.EndNode);
                                                        Plane3D plane = new Plane3D(beginPoint.ToMediaPoint(), element.Segment.StartPoint.ToMediaPoint() - element.Segment.EndPoint.ToMediaPoint());
                                                        PolyLine3D segmentLine = new PolyLine3D();
                                                        segmentLine.Add(element.Segment);
                                                        Tuple<IPolyLine3D, IPolyLine3D> beginSplit = segmentLine.SplitByPlane(plane);
                                                        plane.PointOnPlane = endPoint.ToMediaPoint();
                                                        Tuple<IPolyLine3D, IPolyLine3D> endSplit = segmentLine.SplitByPlane(plane);
                                                        double beginRelative = 0;
                                                        double endRelative = 1;

                                                        if (beginSplit != null)
                                                        {
                                                            element.Segment.TryPointPosition(beginSplit.Item1.Segments.Last().EndPoint, out beginRelative, 0.0001, 0.0001, false);
                                                        }

                                                        if (endSplit != null)
                                                        {
                                                            element.Segment.TryPointPosition(endSplit.Item1.Segments.Last().EndPoint, out endRelative, 0.0001, 0.0001, false);
                                                        }

                                                        ratio = Math.Abs(endRelative - beginRelative);
                                                        double offset = beginRelative * segmentLength;

                                                        if (offset > 0)
                                                        {
                                                            forcesLayer.AddPointToDraw(drawPosition + 0.0001);
                                                            forcesLayer.AddPointToDraw(offset + drawPosition);
                                                            forcesLayer.AddInternalForce(0, 0);
                                                            forcesLayer.AddInternalForce(0, 0);
                                                        }
                                                        drawPosition += beginRelative * segmentLength;
                                                        first = false;
                                                    }

                                                    double femLength = femElement.Length * ratio;

                                                    //result layer
                                                    solverK2Files.GetResultsValues(femElement, 0, out IList<Tuple<float, float[]>> values);

                                                    if (values.Any())
                                                    {
                                                        Tuple<float, float[]> value = values.First();
                                                        forcesLayer.AddPointToDraw((value.Item1 * femLength) + drawPosition);
                                                        double forceValue = GetForceValue(value, data.GetUiLocalSetup().AsInternalForces());
                                                        forcesLayer.AddInternalForce(0, forceValue);
                                                        // Widens the layer's range with each new value, so
                                                        // MinValue and MaxValue end up as this load case's
                                                        // extremes and feed the envelope comparison below.
                                                        double minValue = Math.Min(forcesLayer.MinValue, forceValue);
                                                        double maxValue = Math.Max(forcesLayer.MaxValue, forceValue);
                                                        forcesLayer.SetRange(minValue, maxValue);
                                                        // The scale value is shared with the single load
                                                        // case path and spans all members and load cases.
                                                        setup.ResultsSettings.MaxValue = Math.Max(Math.Abs(forceValue), setup.ResultsSettings.MaxValue);
                                                    }

                                                    foreach (Tuple<float, float[]> value in values)
                                                    {
                                                        forcesLayer.AddPointToDraw((value.Item1 * femLength) + drawPosition);
                                                        double forceValue = GetForceValue(value, data.GetUiLocalSetup().AsInternalForces());
                                                        forcesLayer.AddInternalForce(0, forceValue);
                                                        double minValue = Math.Min(forcesLayer.MinValue, forceValue);
                                                        double maxValue = Math.Max(forcesLayer.MaxValue, forceValue);
                                                        forcesLayer.SetRange(minValue, maxValue);
                                                        setup.ResultsSettings.MaxValue = Math.Max(Math.Abs(forceValue), setup.ResultsSettings.MaxValue);
                                                    }
                                                    drawPosition += femLength;
                                                }

                                                double lastPosition = drawPosition;
                                                double elementEnd = endPosition * memberLength;

                                                // Trailing zero-force padding up to the element end,
                                                // as in the single load case path.
                                                if (lastPosition < elementEnd)
                                                {
                                                    forcesLayer.AddPointToDraw(lastPosition + 0.0001);
                                                    forcesLayer.AddPointToDraw(elementEnd);
                                                    forcesLayer.AddInternalForce(0, 0);
                                                    forcesLayer.AddInternalForce(0, 0);
                                                }
                                            }

                                            // Keeps the layer whose maximum is higher than any
                                            // earlier load case for this member. On a tie the
                                            // earlier layer stays.
                                            if (!maxLayers.TryGetValue(member, out var maxLayer) || maxLayer.MaxValue < forcesLayer.MaxValue)
                                            {
                                                maxLayers[member] = forcesLayer;
                                            }

                                            // Keeps the layer whose minimum is lower than any
                                            // earlier one. One load case's layer can win in both
                                            // dictionaries.
                                            if (!minLayers.TryGetValue(member, out var minLayer) || minLayer.MinValue > forcesLayer.MinValue)
                                            {
                                                minLayers[member] = forcesLayer;
                                            }
                                        }

                                        // This reader belongs to one load case, so it is closed
                                        // before the next load case's file is opened.
                                        solverK2Files.Close();
                                    }
                                }
                            }
                        }
                    }

                    // Maximum layers go in first, then minimum layers, for this design member.
                    forceLayers.AddRange(maxLayers.Values);
                    forceLayers.AddRange(minLayers.Values);
                }

                // Ranges are set only after all design members and load cases are done, so every
                // envelope layer shares the final maximum.
                foreach (ResultsBeamDrawData3D forcesLayer in forceLayers)
                {
                    forcesLayer.SetRange(0d, setup.ResultsSettings.MaxValue);
                    dataModel.Add(forcesLayer);
                    modelItems.Add(forcesLayer);
                }
            }
        }

        /// <summary>
        /// Maps the analysis type to the matching result-file dictionary in the FEM results, keyed
        /// by load case Id.
        /// </summary>
        private static IDictionary<int, string> GetResultFiles(SolverAnalysisType analysisType, FemResults femResults)
        {
            switch (analysisType)
            {
                case SolverAnalysisType.Fe:
                    return femResults.FEValues();
                case SolverAnalysisType.Gmna:
                    return femResults.GMNAValues();
                case SolverAnalysisType.Glba:
                    return femResults.GLBAValues();
            }

            // Returned for any analysis type the switch does not list. Both callers then draw
            // nothing.
            return null;
        }

        /// <summary>
        /// Gets the result value based on the given result enum.
        /// </summary>
        /// <param name="position">The internal forces at a position.</param>
        /// <param name="force">The internal force to read.</param>
        /// <returns>Returns double.</returns>
        private static double GetForceValue(CI.Common.InternalForcePosition position, InternalForces1D force)
        {
            // Reads one component from the position's force set by the selected enum value. N, Vy
            // and Mz are negated, and the other three are returned as stored.
            switch (force)
            {
                case InternalForces1D.Nn:
                    return -position.Forces.N;
                case InternalForces1D.Qx:
                    return position.Forces.Vz;
                case InternalForces1D.Qy:
                    return -position.Forces.Vy;
                case InternalForces1D.My:
                    return position.Forces.My;
                case InternalForces1D.Mz:
                    return -position.Forces.Mz;
                case InternalForces1D.Tn:
                    return position.Forces.Mt;
                // Any enum value not listed gives 0.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the result value based on the given result enum.
        /// </summary>
        /// <param name="value">The position and the values of the result.</param>
        /// <param name="force">The internal force to read.</param>
        /// <returns>Returns float.</returns>
        private static float GetForceValue(Tuple<float, float[]> value, InternalForces1D force)
        {
            // Indexes the sample's value array by the enum's integer value, so the array must be
            // ordered like InternalForces1D. Only Nn and Qy are negated, and callers widen the
            // float result to double.
            switch (force)
            {
                case InternalForces1D.Nn:
                    return -value.Item2[(int)InternalForces1D.Nn];
                case InternalForces1D.Qx:
                    return value.Item2[(int)InternalForces1D.Qx];
                case InternalForces1D.Qy:
                    return -value.Item2[(int)InternalForces1D.Qy];
                case InternalForces1D.My:
                    return value.Item2[(int)InternalForces1D.My];
                case InternalForces1D.Mz:
                    return value.Item2[(int)InternalForces1D.Mz];
                case InternalForces1D.Tn:
                    return value.Item2[(int)InternalForces1D.Tn];
                // An unlisted enum value gives 0 and does not index the array.
                default:
                    return 0;
            }
        }
    }
}
