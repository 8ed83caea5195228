/*
 * Builds the reinforcement part of a 2D analysis model for reinforcement-area optimization. Each
 * reinforcement bar becomes a chain of new nodes and line elements, meshed at the finest average
 * element size of the meshed parts it crosses. Wall mesh points and elements feed an
 * AnalysisFreeLoad object, which receives each bar's nodes with their directions and is finished
 * at the end. Bars in reinforcement line groups share one pair of element lists per group: one
 * drives a ReinforcementOptimizationGroup that varies the area, the other holds bonded elements
 * for a stress constraint. Constraints with empty lists are then dropped, and shear zones are
 * linked to their group's list.
 */
using AnalysisModel;
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using IdeaMesher;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity.Issues;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// StructuralAnalysisDispatchDRD
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// reinforcementGroups may be null, and then every bar forms its own group; shearZoneGroups
        /// must hold every shear zone id of analysisModel. With no wall mesh the method returns
        /// without changes; with no reinforcement groups it records a nonconformity and returns.
        /// </summary>
        private void CreateOptimizationModel(IDictionary<int, IList<IReinforcement2D>> reinforcementGroups, IDictionary<int, int> shearZoneGroups)
        {
            // Keyed by group key, each entry pairs the list of all the group's elements with the
            // list of its bonded elements. It is reused by later bars of the same group and read
            // again when shear zones are linked.
            IDictionary<int, Tuple<ElementsList, ElementsList>> permanentLongitudinalBars = new Dictionary<int, Tuple<ElementsList, ElementsList>>();

            PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
            // The tile length set here is replaced for each bar before it is discretized.
            discretizator.LengthOfTile = analysisSetup.MeshSize;
            discretizator.NumberOfTiles = 1;
            discretizator.MinNumberOfTiles = 1;

            // Caches one physical type per material id and bar area, with keys compared by
            // TupleKeyComparer, so ungrouped bars with equal material and area share a type.
            Dictionary<Tuple<int, double>, PhysicalType1DGeneral> reinforcementsProperties = new Dictionary<Tuple<int, double>, PhysicalType1DGeneral>(new TupleKeyComparer());

            // Caches the two bounds returned by GetElementSizeRange for each member part, so each
            // part's mesh is measured only once.
            Dictionary<MemberPart2D, Tuple<double, double>> memberMeshSizes = new Dictionary<MemberPart2D, Tuple<double, double>>();

            // Maps a group key to the physical type id shared by all bars of that group.
            Dictionary<int, int> groupPhysicalTypes = new Dictionary<int, int>();
            // Null means no wall has been seen yet; the first meshed wall supplies the initial
            // lists.
            IList<IPoint3D> zeroPoints = null;
            IList<IFemElement2D> connectedElements = null;

            foreach (Wall2D wall in model2D.Model.Members.OfType<Wall2D>())
            {
                if (memberPartValues.TryGetValue(wall, out MeshInputModel elements))
                {
                    if (zeroPoints == null)
                    {
                        zeroPoints = elements.Points;
                    }
                    else
                    {
                        // Except keeps only the new wall's points not yet collected, and it also
                        // drops repeats within that wall's own list, so the result is a union in
                        // first-seen order.
                        zeroPoints = zeroPoints.Concat(elements.Points.Except(zeroPoints)).ToList();
                    }

                    if (connectedElements == null)
                    {
                        connectedElements = elements.Elements;
                    }
                    else
                    {
                        connectedElements = connectedElements.Concat(elements.Elements.Except(connectedElements)).ToList();
                    }
                }
            }

            // Without wall points or elements there is nothing to attach bars or loads to.
            if (zeroPoints == null || zeroPoints.Count == 0 || connectedElements == null || connectedElements.Count == 0)
            {
                return;
            }

            DirectionOfConcreting direction = DirectionOfConcreting.BothSides;

            Member2DAttribute memberAttribute = ((Model2DBase)model2D.Model).GetAttribute<Member2DAttribute>();
            if (memberAttribute != null)
            {
                direction = memberAttribute.DirectionOfConcreting;
            }

            // These line groups decide which bars take part in optimization further down.
            IDictionary<int, IList<IReinforcement2D>> reinforcementsInLine = model2D.GetReinforcementGroups();
            if (reinforcementsInLine == null || reinforcementsInLine.Count == 0)
            {
                nonConformities.Add(typeof(IssueOptimizationNoReinforcement), model2D.Model);
                return;
            }

            // The groups are applied to the analysis model only when validation passes; on failure
            // the validation records its issues and the method carries on.
            if (reinforcementsInLine.Validate(model2D, nonConformities))
            {
                reinforcementsInLine.ApplyTo(analysisModel);
            }

            Dictionary<int, int> memberGroupKeys = new Dictionary<int, int>();
            new BondPlacementContext(direction, model2D.Model, analysisSetup.MeshSize);

            // Built from the combined wall points and elements; every bar's nodes are fed to it
            // and Finish is called once all bars are done.
            AnalysisFreeLoad freeLoad = new AnalysisFreeLoad(zeroPoints, connectedElements, 2);

            foreach (IReinforcement2D member in model2D.Model.Reinforcement)
            {
                member.Validate(nonConformities);

                PolyLine2D polyline = new PolyLine2D();
                Dictionary<ISegment2D, MemberPart2D> segmentParts = new Dictionary<ISegment2D, MemberPart2D>();
                // Starts at double.MaxValue so the first part's average always replaces it.
                double meshSize = double.MaxValue;
                IList<SegmentInfo> segmentInfos = member.GetSegmentInfos(model2D.Model);

                foreach (SegmentInfo info in segmentInfos)
                {
                    if (!memberMeshSizes.TryGetValue(info.MemberPart, out Tuple<double, double> sizes))
                    {
                        if (!memberPartValues.TryGetValue(info.MemberPart, out MeshInputModel partInput))
                        {
                            // Parts with no mesh input are skipped and have no effect on the bar's
                            // mesh size.
                            continue;
                        }

                        sizes = partInput.Mesh.GetElementSizeRange();
                        memberMeshSizes.Add(info.MemberPart, sizes);
                    }

                    // Example: size range 0.1 to 0.3 gives 0.2; a bar crossing parts averaging 0.2
                    // and 0.15 is meshed at 0.15.
                    double averageSize = (sizes.Item1 + sizes.Item2) / 2d;
                    meshSize = Math.Min(meshSize, averageSize);
                }

                Point startPoint = member.Geometry.StartPoint.ToPoint();
                Point endPoint = member.Geometry.Segments.Last().EndPoint.ToPoint();

                polyline.StartPoint = member.Geometry.StartPoint;
                Dictionary<ISegment2D, int> segmentIndexMap = member.Geometry.Segments.ToDictionary(segment => segment, segment => member.Geometry.Segments.IndexOf(segment));

                // The sort key is the segment index plus the fractional end position, so pieces
                // follow the bar: segment 0 ending at 0.5 gives 0.5, segment 1 ending at 0.4 gives
                // 1.4.
                List<SegmentInfo> sortedInfos = segmentInfos.OrderBy(info => segmentIndexMap[info.Segment] + info.EndPosition).ToList();

                // remove duplicate pieces of the same segment
                for (int i = 0; i < sortedInfos.Count; i++)
                {
                    SegmentInfo current = sortedInfos[i];
                    // Walking backwards lets RemoveAt shift only entries that have already been
                    // checked.
                    for (int j = sortedInfos.Count - 1; j > i; j--)
                    {
                        SegmentInfo other = sortedInfos[j];
                        if (current.StartPosition.IsEqual(other.StartPosition, 1e-10)
                            && current.EndPosition.IsEqual(other.EndPosition, 1e-10)
                            && current.Segment == other.Segment)
                        {
                            sortedInfos.RemoveAt(j);
                        }
                    }
                }

                foreach (SegmentInfo info in sortedInfos)
                {
                    // A piece reaching the segment end uses the original segment object, added
                    // once even when several parts report it.
                    if (info.EndPosition.IsEqual(1d, 1e-09))
                    {
                        if (!segmentParts.ContainsKey(info.Segment))
                        {
                            polyline.Segments.Add(info.Segment);
                            segmentParts.Add(info.Segment, info.MemberPart);
                        }
                    }
                    else
                    {
                        // Shorter pieces get a cloned segment cut at the piece's end point; each
                        // clone is a new key, so it is always added.
                        ISegment2D partSegment = info.Segment.Clone() as ISegment2D;
                        partSegment.EndPoint = info.EndPoint.ToPoint2D();
                        polyline.Segments.Add(partSegment);
                        segmentParts.Add(partSegment, info.MemberPart);
                    }
                }

                discretizator.LengthOfTile = meshSize * 1d;

                // A bar whose material is not in isoMaterials gets no nodes, elements, groups or
                // loads.
                if (isoMaterials.TryGetValue(member.Material, out MaterialIso material))
                {
                    if (!reinforcementsProperties.TryGetValue(Tuple.Create(material.Id, member.Area), out PhysicalType1DGeneral physicalType))
                    {
                        physicalType = CreatePhysicalType(material, member);
                        reinforcementsProperties.Add(Tuple.Create(material.Id, member.Area), physicalType);
                    }

                    IPolygon2D poly = new Polygon2D();
                    List<int> segmentationIdentifis = new List<int>();
                    // Fills poly with the mesh points and segmentationIdentifis with, for each
                    // point, the index of the polyline segment it belongs to.
                    discretizator.Discretize(polyline, ref poly, segmentationIdentifis);
                    if (polyline.IsClosed)
                    {
                        // On a closed polyline the first point is assigned to segment 0.
                        if (segmentationIdentifis.Count > 0)
                        {
                            segmentationIdentifis[0] = 0;
                        }
                    }

                    Dictionary<ISegment2D, IList<int>> nodePerSegment = new Dictionary<ISegment2D, IList<int>>();

                    // Each segment collects its point indices plus the last point of the previous
                    // segment, so elements crossing a boundary belong to the new segment. Example:
                    // ids [0,0,1,1] give segment 0 points {0,1} and segment 1 points {1,2,3}.
                    for (int p = 0; p < segmentationIdentifis.Count; p++)
                    {
                        ISegment2D segment = polyline.Segments[segmentationIdentifis[p]];
                        if (!nodePerSegment.TryGetValue(segment, out IList<int> nodes))
                        {
                            nodes = new List<int>();
                            nodePerSegment.Add(segment, nodes);
                            if (p > 0)
                            {
                                nodes.Add(p - 1);
                            }
                        }
                        nodes.Add(p);
                    }

                    IList<Tuple<Node, Vector3D>> extensionNodes = new List<Tuple<Node, Vector3D>>();
                    IList<IFemElement1D> newLineElems = new List<IFemElement1D>();
                    IList<int> bondedElements = new List<int>();
                    Node previousNode = null;
                    // Every mesh point becomes a new node with the next nodeCounter id; bar nodes
                    // are not shared with the wall mesh here.
                    for (int s = 0; s < poly.Count; s++)
                    {
                        Point polyPoint = poly[s];
                        Node node = new Node(polyPoint.X, polyPoint.Y, 0d);
                        node.Id = ++nodeCounter;
                        analysisModel.Nodes.Add(node);

                        if (member is IBar2D bar)
                        {
                            // For bars anchored InEnd, the end node is registered in
                            // pointLinkNodes under the bar's geometric end point; the first bar to
                            // register a point keeps it.
                            if (s == 0 && bar.StartAnchor == LongReinfEndType.InEnd)
                            {
                                if (!pointLinkNodes.ContainsKey(startPoint))
                                {
                                    pointLinkNodes.Add(startPoint, Tuple.Create(node, node));
                                }
                            }
                            else if (s == poly.Count - 1 && bar.EndAnchor == LongReinfEndType.InEnd)
                            {
                                if (!pointLinkNodes.ContainsKey(endPoint))
                                {
                                    pointLinkNodes.Add(endPoint, Tuple.Create(node, node));
                                }
                            }
                        }

                        if (s > 0)
                        {
                            // Links the previous node to this one; ids come from bondCalculator
                            // and the type is the shared material-and-area type until grouping may
                            // replace it.
                            FemElement1D newBarElement = new FemElement1D(FemElement1DType.TypeLine);
                            newBarElement.Id = bondCalculator.GetNextId();
                            newBarElement.StartNodeId = previousNode.Id;
                            newBarElement.EndNodeId = node.Id;
                            newBarElement.PhysicalTypeId = physicalType.Id;
                            newBarElement.Length = previousNode.DistanceTo(node);
                            analysisModel.Elements1D.Add(newBarElement);
                            bondCalculator.RegisterId(newBarElement, newBarElement.Id);
                            newLineElems.Add(newBarElement);

                            Vector3D elementDirection = node.GetDirection(previousNode);
                            // The first node takes the first element's direction, and every later
                            // node takes the direction of the element ending at it, so each node
                            // gets exactly one direction.
                            if (s == 1)
                            {
                                extensionNodes.Add(Tuple.Create(previousNode, elementDirection));
                            }
                            extensionNodes.Add(Tuple.Create(node, elementDirection));

                            ISegment2D elementSegment = null;
                            // The element belongs to the segment whose point set holds both of its
                            // end indices; if none does, it has no segment and no member part.
                            if (nodePerSegment.Any(o => o.Value.Contains(s - 1) && o.Value.Contains(s)))
                            {
                                KeyValuePair<ISegment2D, IList<int>> segmentToNode = nodePerSegment.First(o => o.Value.Contains(s - 1) && o.Value.Contains(s));
                                elementSegment = segmentToNode.Key;
                            }

                            MemberPart2D elementPart = null;
                            if (elementSegment != null && segmentParts.ContainsKey(elementSegment))
                            {
                                elementPart = segmentParts[elementSegment];
                            }

                            // Elements are bonded (1) by default and unbonded (0) only inside a
                            // Wall2D marked as an opening, including when no part is found.
                            int bondType = 1;
                            if (elementPart is Wall2D partWall)
                            {
                                if (partWall.IsOpening)
                                {
                                    bondType = 0;
                                }
                            }

                            if (bondType > 0)
                            {
                                bondedElements.Add(newBarElement.Id);
                            }

                            // Every bar element gets a bond type entry, whether bonded or not.
                            analysisModel.ElementBondTypes[newBarElement.Id] = bondType;
                        }

                        previousNode = node;
                    }

                    analysisModel.MemberElements.Add(member.Name, newLineElems);

                    // Optimization grouping applies only to bars listed in the reinforcement line
                    // groups that produced at least one element.
                    if (reinforcementsInLine.Values.Any(line => line.Contains(member)) && newLineElems.Count > 0)
                    {
                        int groupKey = -1;
                        // The first group in reinforcementGroups that contains the bar supplies
                        // the key.
                        if (reinforcementGroups != null)
                        {
                            foreach (KeyValuePair<int, IList<IReinforcement2D>> group in reinforcementGroups)
                            {
                                if (group.Value.Contains(member))
                                {
                                    groupKey = group.Key;
                                    break;
                                }
                            }
                        }

                        if (groupKey < 0)
                        {
                            // With no matching group, the bar gets its own key from its id plus
                            // 1000000; for example id 7 gives 1000007.
                            if (!memberGroupKeys.TryGetValue(member.Id, out groupKey))
                            {
                                groupKey = member.Id + 1000000;
                                memberGroupKeys.Add(member.Id, groupKey);
                            }
                        }

                        Tuple<ElementsList, ElementsList> elementsList;
                        // New lists are made when the key has none yet; a key at or below -1 gets
                        // lists that are never stored, so they are not shared.
                        if (groupKey <= -1 || !permanentLongitudinalBars.TryGetValue(groupKey, out elementsList))
                        {
                            // The first list receives all the group's elements and feeds the
                            // optimization group; the second receives only bonded elements and
                            // feeds the stress constraint.
                            ElementsList elementsListUp = new ElementsList();
                            elementsListUp.Id = bondCalculator.GetNextId();
                            bondCalculator.RegisterId(elementsListUp, elementsListUp.Id);
                            analysisModel.ElementsLists.Add(elementsListUp);

                            ElementsList elemensDown = new ElementsList();
                            elemensDown.Id = bondCalculator.GetNextId();
                            bondCalculator.RegisterId(elemensDown, elemensDown.Id);
                            analysisModel.ElementsLists.Add(elemensDown);

                            elementsList = Tuple.Create(elementsListUp, elemensDown);
                            if (groupKey > -1)
                            {
                                permanentLongitudinalBars.Add(groupKey, elementsList);
                            }

                            ReinforcementOptimizationGroup optimizationGroup = new ReinforcementOptimizationGroup();
                            optimizationGroup.ElementsListId = elementsListUp.Id;
                            optimizationGroup.Area = member.Area;
                            // The optimization starts at the bar's area and may go up to ten times
                            // it, for example area 2e-4 gives MaxArea 2e-3; MinArea is the smaller
                            // of the bar's area and the constant.
                            optimizationGroup.MinArea = Math.Min(1.2566370614359173e-05, member.Area);
                            optimizationGroup.MaxArea = 10d * member.Area;
                            analysisModel.OptimizationGroups.Add(optimizationGroup);

                            OptimizationSigmaConstraint optimizationSigmaConstraint = new OptimizationSigmaConstraint();
                            optimizationSigmaConstraint.Id = displacementBuilder.GetNextId();
                            displacementBuilder.RegisterId(optimizationSigmaConstraint, optimizationSigmaConstraint.Id);
                            optimizationSigmaConstraint.ElementsListId = elemensDown.Id;

                            // The 5e+08 default applies when the bar's material has no ULS steel
                            // diagram; otherwise the Y value of the diagram's point P2 is used.
                            double barForceConstant = 5e+08;

                            // getting the strength of the steel
                            MaterialDiagramReinfSteelULS barForceDiagram = model2D.Materials.OfType<MaterialDiagramReinfSteelULS>().FirstOrDefault(o => o.Material == member.Material);
                            if (barForceDiagram != null)
                            {
                                Point strength = barForceDiagram.Diagram.P2;
                                barForceConstant = strength.Y;
                            }

                            optimizationSigmaConstraint.SetSignEpsilonLimit(barForceConstant);
                            optimizationSigmaConstraint.DoCheckSignEpsilon(true);

                            analysisModel.OptimizationConstraints.Add(optimizationSigmaConstraint);

                            // The first bar of a group gets a new physical type, separate from the
                            // shared material-and-area type, and later bars of the group reuse its
                            // id.
                            if (!groupPhysicalTypes.TryGetValue(groupKey, out int groupPhysicalTypeId))
                            {
                                PhysicalType1DGeneral groupPhysicalType = CreatePhysicalType(material, member);
                                foreach (IFemElement1D element in newLineElems)
                                {
                                    element.PhysicalTypeId = groupPhysicalType.Id;
                                }

                                groupPhysicalTypeId = groupPhysicalType.Id;
                                groupPhysicalTypes[groupKey] = groupPhysicalTypeId;
                            }
                            else
                            {
                                foreach (IFemElement1D element in newLineElems)
                                {
                                    element.PhysicalTypeId = groupPhysicalTypeId;
                                }
                            }
                        }
                        else if (!groupPhysicalTypes.TryGetValue(groupKey, out int existingTypeId))
                        {
                            PhysicalType1DGeneral groupPhysicalType = CreatePhysicalType(material, member);
                            foreach (IFemElement1D element in newLineElems)
                            {
                                element.PhysicalTypeId = groupPhysicalType.Id;
                            }
                        }
                        else
                        {
                            foreach (IFemElement1D element in newLineElems)
                            {
                                element.PhysicalTypeId = existingTypeId;
                            }
                        }

                        // Both lists accumulate the ids of every bar in the group.
                        elementsList.Item1.ElementIds.AddRange(newLineElems.Select(o => o.Id));
                        elementsList.Item2.ElementIds.AddRange(bondedElements);
                    }

                    // Passes each bar node and its direction to the free load; bars skipped for
                    // their material never reach this call.
                    AssignLoadsToMembers(freeLoad, extensionNodes);
                }
            }

            // remove element lists without elements together with their constraints
            List<int> emptyListIds = new List<int>();
            // Collects lists used by stress constraints that are missing or empty, such as a group
            // whose elements all lie in openings.
            foreach (OptimizationSigmaConstraint constraint in analysisModel.OptimizationConstraints.OfType<OptimizationSigmaConstraint>())
            {
                int listId = constraint.ElementsListId;
                IElementsList list = analysisModel.ElementsLists.FirstOrDefault(o => o.Id == listId);
                if (list == null)
                {
                    emptyListIds.Add(listId);
                }
                else if (list.ElementIds.Count < 1)
                {
                    emptyListIds.Add(listId);
                }
            }

            // Removal runs in a separate pass, so the constraint collection is not changed while
            // it is being enumerated above.
            foreach (int listId in emptyListIds)
            {
                IElementsList list = analysisModel.ElementsLists.FirstOrDefault(o => o.Id == listId);
                if (list != null)
                {
                    analysisModel.ElementsLists.Remove(list);
                }

                IOptimizationConstraint constraint = analysisModel.OptimizationConstraints.FirstOrDefault(o => o is OptimizationSigmaConstraint sigma && sigma.ElementsListId == listId);
                if (constraint != null)
                {
                    analysisModel.OptimizationConstraints.Remove(constraint);
                }
            }

            foreach (IShearZone shearZone in analysisModel.ShearZones.ToList())
            {
                // shearZoneGroups must hold every shear zone id; zones whose group has no lists
                // keep their current ReinforcementListId.
                int groupKey = shearZoneGroups[shearZone.Id];
                if (permanentLongitudinalBars.TryGetValue(groupKey, out Tuple<ElementsList, ElementsList> elementsList))
                {
                    // A shear zone is linked to the group's list of all elements, not the
                    // bonded-only list.
                    shearZone.ReinforcementListId = elementsList.Item1.Id;
                }
            }

            // Called only after all bars have passed their nodes to the free load.
            freeLoad.Finish();

            // Each call creates, adds and registers a new physical type, with its id taken from
            // Tracer instead of bondCalculator; callers cache the result where types are to be
            // shared.
            PhysicalType1DGeneral CreatePhysicalType(MaterialIso physicalMaterial, IReinforcement2D reinforcement)
            {
                PhysicalType1DGeneral newPhysicalType = new PhysicalType1DGeneral();
                newPhysicalType.Id = Tracer.GetNextId();
                newPhysicalType.MaterialId = physicalMaterial.Id;
                newPhysicalType.Area = reinforcement.Area;
                analysisModel.PhysicalTypes1D.Add(newPhysicalType);
                Tracer.RegisterId(newPhysicalType, newPhysicalType.Id);
                return newPhysicalType;
            }
        }
    }
}
