/*
 * Meshes the walls and bearing plates of a 2D member and creates the analysis nodes for supports,
 * partially loaded areas and fixing devices. The wall regions are joined into one union region.
 * Its outline is split into nearly straight runs to find a characteristic dimension, maxGeo, which
 * becomes the element size written to analysisModel. The walls are meshed first. Support,
 * load-area and fixing-device nodes are then recorded in dictionaries shared with the rest of the
 * class. The bearing plates are meshed last, because their sizes read the finished wall meshes and
 * their fixed support nodes must already exist. The method returns a map from each member part to
 * its mesh input, or null if either mesh build fails.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.Math;
    using GALVENO.Services.Setup.Concrete.Ec2;
    using SyneLin.DRDesign;
    using AnalysisModel;
    using Singletons;
    using ISegment2D = CI.Geometry2D.ISegment2D;
    using Point = System.Windows.Point;
    using Point2D = SyneLin.DRDesign.Point2D;
    using Node = AnalysisModel.Node;

    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Meshes the member parts of the model and creates the nodes of supports, fixing devices and partially loaded areas.
        /// </summary>
        private IDictionary<MemberPart2D, MeshInputModel> BuildMemberNodeMap(
            double relativeMeshSize, DRMember2D drd2DModel,
            out IDictionary<MemberPart2D, double> memberPartToAvgNodesCoordX, int counter, bool isStructural)
        {
            // Filled only through AddMeshInputs and returned to the caller. The bearing plate pass
            // also reads it to find the node spacing of wall meshes that are already built.
            var dispatches = new Dictionary<MemberPart2D, MeshInputModel>();
            var supportSoldierPoints = new List<IPoint3D>();
            // Support nodes that must be inserted into a given part's mesh. Only bearing plates
            // become keys, and AddMeshInputs inserts the nodes when that part's mesh is added.
            // This is why supports are handled between the wall pass and the plate pass.
            var fixedNodesByPart = new Dictionary<MemberPart2D, IList<Tuple<Point, Node>>>();
            // Each wall is later mapped to the final element size zByRegion.
            memberPartToAvgNodesCoordX = new Dictionary<MemberPart2D, double>();
            var regionList = new List<IRegion2D>();
            var regionMeshSizes = new List<double>();
            // Maps each meshed region back to its member part, so AddMeshInputs can key dispatches
            // by part.
            var memberPartToRegionsDictionary = new Dictionary<IRegion2D, MemberPart2D>();
            double maxGeo = 0d;
            var characteristicsCalculator = new Region2DCharacteristics();

            // create regions for walls
            foreach (var wall in drd2DModel.MemberParts.OfType<Wall2D>())
            {
                // Any validation findings are collected in nonConformities before the wall
                // geometry is used.
                wall.Validate(nonConformities);
                regionList.Add(wall.Geometry2D);
                memberPartToRegionsDictionary.Add(wall.Geometry2D, wall);
            }

            var projectionsAcross = new List<double>();
            var projectionsAlong = new List<double>();
            var steps = new List<double>();
            // The union of all wall regions is the single shape whose outline, area and openings
            // drive the size calculation and KeepParallelSegments.
            var unionRegion = GeomOperation.Union(regionList, true, null, null);
            var characteristics = characteristicsCalculator.Calculate(unionRegion);
            // The default reference direction is the global X axis. It is replaced below when a
            // member axis is available.
            var direction = new Vector(1d, 0d);

            FrameJointAttribute frameJointAttributes = null;
            Member1DAttribute member1DAttribute = null;
            // Walls are grouped by MemberId, and only the first wall of the first group supplies
            // the Member1DAttribute.
            var allSections = drd2DModel.MemberParts.OfType<Wall2D>().GroupBy(x => x.MemberId);
            if (allSections.Any())
            {
                if (allSections.First().Any())
                {
                    member1DAttribute = drd2DModel.GetMember1DAttribute(allSections.First().First().MemberId);
                }
            }

            if (drd2DModel.Type == DRDType.FrameJoint)
            {
                // For frame joints, the first group carrying a FrameJointAttribute is used, and
                // its member cross-sections later set maxGeo.
                var frameJoints = drd2DModel.Groups.FirstOrDefault(x => x.GetAttribute<FrameJointAttribute>() != null);
                if (frameJoints != null)
                {
                    frameJointAttributes = frameJoints.GetAttribute<FrameJointAttribute>();
                }
            }

            if (member1DAttribute != null)
            {
                var axisStart = (Point)member1DAttribute.Axis.StartPoint;
                // The reference direction becomes the tangent at the middle of the first axis
                // segment.
                direction = member1DAttribute.Axis.Segments[0].GetTangentOnSegment(ref axisStart, 0.5);
            }

            var polyLines = new List<List<IdaComPoint2D>>();
            var polyLineTemp = new List<IdaComPoint2D>();
            direction.Normalize();
            // Outline vertices are projected on the normal and on the direction to measure the
            // width across and the length along the member.
            var normal = direction.Perpendicular();
            var startPoint = (Point)unionRegion.Outline.StartPoint;
            // Holds the summed length of the current run. Each finished run's length goes into
            // steps.
            double stepForPolyLine = 0d;
            // Tangent of the segment that opened or last tightly extended the run. The 30 degree
            // test compares against it.
            var runTangent = default(Vector);
            // End tangent of the previous segment. The 6 degree test compares against it.
            var currentTangent = default(Vector);
            bool isFirstSegment = true;
            int index = 0;
            // Set once a segment joins the run through the 6 degree test. After that, the looser
            // 30 degree test is no longer allowed for this run.
            var anyDifer = false;

            // split the outline into nearly straight runs
            foreach (var segment in unionRegion.Outline.Segments)
            {
                if (!isFirstSegment)
                {
                    var tangent = segment.GetTangentOnSegment(ref startPoint, 0d);
                    // Vector.AngleBetween returns signed degrees, so the thresholds below are in
                    // degrees.
                    double angleToPrevious = Vector.AngleBetween(currentTangent, tangent);
                    double angleToRun = Vector.AngleBetween(runTangent, tangent);
                    // A segment whose start tangent is within 6 degrees of the previous end
                    // tangent extends the run and resets the run reference tangent.
                    if (Math.Abs(angleToPrevious) < 6d)
                    {
                        stepForPolyLine += segment.GetLength(ref startPoint);
                        currentTangent = segment.GetTangentOnSegment(ref startPoint, 1d);
                        runTangent = currentTangent;
                        AppendBoundaryPoints(polyLineTemp, segment, unionRegion.Outline, index);
                        anyDifer = true;
                    }
                    else if (Math.Abs(angleToRun) < 30d && !anyDifer)
                    {
                        stepForPolyLine += segment.GetLength(ref startPoint);
                        currentTangent = segment.GetTangentOnSegment(ref startPoint, 1d);
                        AppendBoundaryPoints(polyLineTemp, segment, unionRegion.Outline, index);
                    }
                    else
                    {
                        steps.Add(stepForPolyLine);
                        stepForPolyLine = segment.GetLength(ref startPoint);
                        currentTangent = segment.GetTangentOnSegment(ref startPoint, 1d);
                        runTangent = currentTangent;
                        if (polyLineTemp.Count > 0)
                        {
                            polyLines.Add(polyLineTemp);
                            polyLineTemp = new List<IdaComPoint2D>();
                        }

                        anyDifer = false;
                    }
                }
                else
                {
                    // The start vertex is projected only once, for the first segment. Every
                    // segment then adds its end vertex.
                    projectionsAcross.Add(normal.X * startPoint.X + normal.Y * startPoint.Y);
                    projectionsAlong.Add(new Vector(startPoint.X, startPoint.Y) * direction);
                    stepForPolyLine = segment.GetLength(ref startPoint);
                    runTangent = segment.GetTangentOnSegment(ref startPoint, 1d);
                    currentTangent = runTangent;
                }

                var endPoint = (Point)segment.EndPoint;
                projectionsAcross.Add(normal.X * endPoint.X + normal.Y * endPoint.Y);
                projectionsAlong.Add(new Vector(endPoint.X, endPoint.Y) * direction);
                isFirstSegment = false;
                startPoint = endPoint;
                index++;
            }

            // The last open run is kept only if it gathered any points.
            if (!polyLines.Contains(polyLineTemp))
            {
                if (polyLineTemp.Count > 0)
                {
                    polyLines.Add(polyLineTemp);
                }
            }

            if (polyLines.Count > 0)
            {
                polyLines = SplitEachPath(polyLines);
            }

            // The length of the final run is added unless it is zero.
            if (!stepForPolyLine.IsZero(1e-9))
            {
                steps.Add(stepForPolyLine);
            }

            // A single run is split into two equal halves, so steps [4] becomes [2, 2] and the
            // median logic has two values.
            if (steps.Count == 1)
            {
                steps[0] = steps[0] / 2d;
                steps.Add(steps[0]);
            }

            var area = characteristics.Area;
            // These are the extents of the outline vertices in member coordinates. For an
            // axis-aligned 2 by 4 rectangle with direction (1,0), widthAcross is 2 and lengthAlong
            // is 4.
            var widthAcross = projectionsAcross.Max() - projectionsAcross.Min();
            var lengthAlong = projectionsAlong.Max() - projectionsAlong.Min();

            if (frameJointAttributes != null)
            {
                // Starts at MaxValue so the smallest cross-section dimension wins. With no members
                // it stays MaxValue, and the later clamp to maxMeshSize decides the size.
                maxGeo = double.MaxValue;
                foreach (var memberAttribute in frameJointAttributes.Members)
                {
                    var transform = memberAttribute.CrossSection.GetTransformMatrix();
                    // The inverse transform takes each section outline into its local axes, so the
                    // bounding box measures the true section width and height. Sections of 0.3 by
                    // 0.5 and 0.4 by 0.6 give maxGeo 0.3.
                    transform.Invert();
                    var poly2D = new PolyLine2D(memberAttribute.CrossSection.Region.Outline);
                    poly2D.StartPoint = (IdaComPoint2D)transform.Transform((Point)poly2D.StartPoint);
                    foreach (var segment in poly2D.Segments)
                    {
                        segment.EndPoint = (IdaComPoint2D)transform.Transform((Point)segment.EndPoint);
                    }

                    var bounds = poly2D.GetBoundingRect();
                    maxGeo = Math.Min(maxGeo, Math.Min(bounds.Width, bounds.Height));
                }
            }
            else
            {
                double boundingArea = widthAcross * lengthAlong;
                // A compact shape fills at least 60 percent of its bounding box and uses its
                // shorter side. With area 6 and bounding box 2 by 4, the ratio is 0.75, so maxGeo
                // is 2.
                if (area / boundingArea >= 0.6)
                {
                    maxGeo = Math.Min(widthAcross, lengthAlong);
                }
                else
                {
                    // For less compact shapes, maxGeo is derived from the run lengths. The median
                    // index is Count/2 minus one, floored at zero: 5 steps give index 1 and 1 step
                    // gives index 0.
                    var sortedSteps = steps.OrderBy(x => x).ToList();
                    var minStep = steps.Min();
                    var lower = sortedSteps.Count / 2;
                    if (lower > 0) lower--;
                    var median = sortedSteps[lower];

                    // Only the runs no longer than the median are considered, sorted ascending.
                    var selectedDistance = steps.Where(x => x <= median).OrderBy(x => x).ToList();
                    if (selectedDistance.Count > 0)
                    {
                        // Runs shorter than a tenth of the longest selected run are dropped,
                        // always leaving at least one. For steps [0.05, 1, 2, 3, 4], the median is
                        // 1, the selection is [0.05, 1], the threshold is 0.1, and 0.05 is
                        // removed.
                        double thirdMinWallSize = selectedDistance.Last() * 0.1;
                        while (selectedDistance.Count > 1 && selectedDistance[0].IsLesser(thirdMinWallSize, Tolerance))
                        {
                            selectedDistance.RemoveAt(0);
                        }

                        // The threshold becomes the average of what remains. Values below it are
                        // removed, and minSortedGeo remembers the last value removed, or the first
                        // value if none was removed.
                        thirdMinWallSize = selectedDistance.Average();
                        var minSortedGeo = selectedDistance[0];
                        while (selectedDistance.Count > 1 && selectedDistance[0].IsLesser(thirdMinWallSize, Tolerance))
                        {
                            minSortedGeo = selectedDistance[0];
                            selectedDistance.RemoveAt(0);
                        }

                        maxGeo = selectedDistance[0];

                        // If the remaining first value is at least a tenth of the average, maxGeo
                        // takes minSortedGeo. In the example, the list is [1], the average is 1,
                        // and maxGeo becomes 1.
                        if (maxGeo >= thirdMinWallSize * 0.1)
                            maxGeo = minSortedGeo;
                    }
                    else
                    {
                        // Reached when no step is at or below the median, so the shortest run is
                        // used.
                        maxGeo = minStep;
                    }
                }
            }

            // This is the lower bound for the element size. It may be raised by the reinforcement
            // rule below.
            double step = 0.01;
            double maxMeshSize = analysisSetup.MaxElementSize;
            if (analysisSetup.AutoMeshSize)
            {
                // With automatic sizing, the upper bound is the thinnest wall thickness, but never
                // below 0.2.
                maxMeshSize = Math.Max(drd2DModel.MemberParts.OfType<Wall2D>().Min(x => x.Thickness), 0.2);

                // walls with reinforcement get at least five bar diameters
                if (!isStructural)
                {
                    if (drd2DModel.Reinforcements.Any())
                    {
                        var maximumDiameter = drd2DModel.Reinforcements.Max(x => x.Diameter);
                        // With a largest bar diameter of 0.016, the lower bound becomes 0.08.
                        step = Math.Max(5 * maximumDiameter, step);
                    }
                }
            }

            // The characteristic dimension is divided by the elements-per-length setting, then
            // clamped. Because Min is applied last, maxMeshSize wins if step exceeds it. With
            // maxGeo 2, 10 elements, step 0.01 and maxMeshSize 0.3, the result is 0.2.
            var zByRegion = maxGeo / analysisSetup.ElementsPerLength;
            zByRegion = Math.Max(zByRegion, step);
            zByRegion = Math.Min(zByRegion, maxMeshSize);
            zByRegion = MeshSizeCalculator.AdjustToPaths(unionRegion, zByRegion, polyLines);
            double xDiv = 1;

            if (analysisSetup.AutoMeshSize)
            {
                // The estimated element count truncates to an int. An area of 100 with size 0.1
                // gives 10000.
                int meshNumber = (int)(characteristics.Area / (zByRegion * zByRegion));
                double zbyDiv = zByRegion;
                // When the estimate exceeds the counter limit, and the model is structural or the
                // relative size is 1, the size is enlarged to fit the limit. The ratio of old to
                // new size is kept as xDiv. With counter 2500, the new size is sqrt(100/2500) =
                // 0.2 and xDiv is 0.1/0.2 = 0.5.
                if (meshNumber > counter && (isStructural || relativeMeshSize.IsEqual(1d, 1e-10)))
                {
                    zByRegion = Math.Sqrt(characteristics.Area / counter);
                    xDiv = zbyDiv / zByRegion;
                }
                else
                {
                    // Otherwise the size is scaled by the relative mesh size, so 0.2 with relative
                    // size 0.5 becomes 0.4.
                    zByRegion = zByRegion / relativeMeshSize;
                }
            }
            else
            {
                zByRegion = zByRegion / relativeMeshSize;
            }

            // The refinement factor is not allowed below 0.5.
            if (xDiv.IsLesser(0.5, 1e-10))
            {
                xDiv = 0.5;
            }

            // The settings are applied before any mesh is built, so the mesher uses this size and
            // refinement.
            analysisModel.MeshSettings.ElementSize = zByRegion;
            analysisModel.MeshSettings.RefinementFactor = xDiv;
            analysisModel.MeshSettings.Apply();

            foreach (var wall in drd2DModel.MemberParts.OfType<Wall2D>())
            {
                // Every wall gets the same element size, in the same order as regionList.
                regionMeshSizes.Add(zByRegion);
                memberPartToAvgNodesCoordX.Add(wall, zByRegion);
            }

            analysisModel.MeshSize = zByRegion;

            var commandLine = Environment.GetCommandLineArgs();
            IList<MeshInputModel> meshInputs;
            // If either of two command-line arguments, read from resource strings and matched
            // case-insensitively, is present, the walls are meshed with the model's predefined
            // vertices.
            if (commandLine.Contains(ResourceStrings.GetText(11682), StringComparer.OrdinalIgnoreCase)
                || commandLine.Contains(ResourceStrings.GetText(11621), StringComparer.OrdinalIgnoreCase))
            {
                meshInputs = MeshBuilder.BuildMeshWithVertices(
                    regionList, supportSoldierPoints, null, regionMeshSizes, analysisModel.MeshVertices);
            }
            else
            {
                meshInputs = MeshBuilder.BuildMesh(regionList, supportSoldierPoints, null, regionMeshSizes);
            }

            // A failed wall mesh aborts the whole method before any support nodes are created.
            if (meshInputs == null)
            {
                return null;
            }

            // fixedNodesByPart is still empty here, so wall meshes get no inserted nodes.
            AddMeshInputs(meshInputs);

            // New support node Ids continue from the highest Id in supportSoldierPoints, or from 0
            // if the list is empty. The list is then reused for the bearing plate pass.
            int nodeId = supportSoldierPoints.Count > 0 ? supportSoldierPoints.Max(x => x.Id) : 0;
            supportSoldierPoints.Clear();
            var supportPointNodes = new Dictionary<Point2D, Node>();

            foreach (var support in drd2DModel.Supports)
            {
                if (support is DistributedPointSupport2D distributedSupport)
                {
                    var relatedPolys = distributedSupport.Point.GetRelatedSegments(drd2DModel, false);
                    // A distributed support is recorded only once per point, and only if it
                    // touches segments. Its node has Id -1 and sits in the shared pointNodes map
                    // with its walls and size.
                    if (relatedPolys != null && !pointNodes.ContainsKey(distributedSupport.Point))
                    {
                        var location = (Point)distributedSupport.Point;
                        var node = new Node(location.X, location.Y, 0d);
                        node.Id = -1;
                        pointNodes.Add(distributedSupport.Point, node);
                        pointMembers.Add(
                            distributedSupport.Point,
                            relatedPolys.Where(x => x.Key is Wall2D).Select(x => x.Key).ToList());
                        pointValues.Add(distributedSupport.Point, distributedSupport.Size);

                        // Linked supports keep only the segments parallel to the support
                        // direction, and store them per point.
                        if (distributedSupport.IsLinked)
                        {
                            KeepParallelSegments(relatedPolys, distributedSupport.Direction);
                            pointMemberSegments.Add(distributedSupport.Point, relatedPolys);

                            // Partially loaded area data is recorded only under an EN concrete
                            // setup, and only when a load area exists.
                            if (model2D.ConcreteSetup is IConcSetupECEN)
                            {
                                if (distributedSupport.IsPartiallyLoaded && distributedSupport.LoadArea != null)
                                {
                                    var pointData = new PointData();
                                    pointData.LoadArea = distributedSupport.LoadArea;
                                    pointData.Area3D = distributedSupport.GetAttribute<PartiallyLoadedArea3D>();
                                    pointRecords.Add(distributedSupport.Point, pointData);
                                }
                            }
                        }
                    }
                }
                else if (support is PointSupport2D pointSupport)
                {
                    var relatedPolys = pointSupport.Point.GetRelatedSegments(drd2DModel, true);
                    if (relatedPolys != null)
                    {
                        // A point support that coincides with a fixing device is handled as that
                        // device, once per point.
                        var fixingDevice = model2D.Member.MemberParts.OfType<FixingDevicePoint2D>()
                            .FirstOrDefault(x => x.Point == pointSupport.Point);
                        if (fixingDevice != null)
                        {
                            if (!pointNodeLookup.ContainsKey(fixingDevice.Point))
                            {
                                RegisterFixingDevice(fixingDevice, relatedPolys);
                            }
                        }
                        else if (relatedPolys.Any(x => x.Key is BearingPlate2D))
                        {
                            var bearingPlate = relatedPolys.First(x => x.Key is BearingPlate2D).Key;
                            // A point support on a bearing plate gets one node per point. The node
                            // is shared by later supports at the same point and receives the next
                            // Id.
                            if (!supportPointNodes.TryGetValue(pointSupport.Point, out var supportNode))
                            {
                                var location = (Point)pointSupport.Point;
                                supportNode = new Node(location.X, location.Y, 0d);
                                supportNode.Id = ++nodeId;
                                // The node goes both into the point list for the plate mesh build
                                // and into fixedNodesByPart, so it is inserted into that plate's
                                // mesh.
                                supportSoldierPoints.Add(supportNode);
                                if (!fixedNodesByPart.TryGetValue(bearingPlate, out var fixedNodes))
                                {
                                    fixedNodes = new List<Tuple<Point, Node>>();
                                    fixedNodesByPart.Add(bearingPlate, fixedNodes);
                                }

                                fixedNodes.Add(Tuple.Create(location, supportNode));
                                supportPointNodes.Add(pointSupport.Point, supportNode);
                            }

                            // Each support maps to its node list. Two supports at one point share
                            // the same node.
                            supportNodes.Add(support, new List<Node> { supportNode });
                        }
                    }
                }
            }

            // Partially loaded areas follow the distributed-support pattern, skipping points that
            // already have a node. They are processed only under an EN concrete setup.
            if (model2D.ConcreteSetup is IConcSetupECEN)
            {
                foreach (var partiallyLoadedArea2D in drd2DModel.MemberParts.OfType<PartiallyLoadedArea2D>())
                {
                    var relatedPolys = partiallyLoadedArea2D.Point.GetRelatedSegments(drd2DModel, false);
                    if (relatedPolys == null || pointNodes.ContainsKey(partiallyLoadedArea2D.Point))
                    {
                        continue;
                    }

                    var location = (Point)partiallyLoadedArea2D.Point;
                    var node = new Node(location.X, location.Y, 0d);
                    node.Id = -1;
                    pointNodes.Add(partiallyLoadedArea2D.Point, node);
                    pointMembers.Add(
                        partiallyLoadedArea2D.Point,
                        relatedPolys.Where(x => x.Key is Wall2D).Select(x => x.Key).ToList());
                    // The stored value is half the width, so a width of 0.3 gives 0.15.
                    pointValues.Add(partiallyLoadedArea2D.Point, partiallyLoadedArea2D.Width / 2d);

                    KeepParallelSegments(relatedPolys, partiallyLoadedArea2D.Direction);
                    pointMemberSegments.Add(partiallyLoadedArea2D.Point, relatedPolys);

                    if (partiallyLoadedArea2D.LoadArea != null)
                    {
                        var pointData = new PointData();
                        pointData.LoadArea = partiallyLoadedArea2D.LoadArea;
                        pointData.Area3D = partiallyLoadedArea2D.GetAttribute<PartiallyLoadedArea3D>();
                        pointRecords.Add(partiallyLoadedArea2D.Point, pointData);
                    }
                }
            }

            // Fixing devices not already registered through a point support are registered here,
            // if they touch segments.
            foreach (var fixingDevice in model2D.Member.MemberParts.OfType<FixingDevicePoint2D>())
            {
                if (!pointNodeLookup.ContainsKey(fixingDevice.Point))
                {
                    var deviceSegments = fixingDevice.Point.GetRelatedSegments(drd2DModel, true);
                    if (deviceSegments != null)
                    {
                        RegisterFixingDevice(fixingDevice, deviceSegments);
                    }
                }
            }

            // If no support point exists, a node at (0, 0, 1000) is added, so the plate mesh build
            // never gets an empty point list.
            if (supportSoldierPoints.Count == 0)
            {
                var fallbackNode = new Node(0d, 0d, 1000d);
                fallbackNode.Id = nodeId;
                supportSoldierPoints.Add(fallbackNode);
            }

            // The lists are reset for the bearing plate pass. dispatches and fixedNodesByPart are
            // kept.
            regionList.Clear();
            regionMeshSizes.Clear();
            memberPartToRegionsDictionary.Clear();

            // mesh the bearing plates with the node spacing of the connected walls
            foreach (var bearingPlate in drd2DModel.MemberParts.OfType<BearingPlate2D>())
            {
                bearingPlate.Validate(nonConformities);
                regionList.Add(bearingPlate.Geometry2D);
                // minNodeDistance is the smallest node spacing along segments shared with already
                // meshed parts. plateEdgeLength is the length of the plate's own connected
                // segment.
                double minNodeDistance = double.MaxValue;
                double plateEdgeLength = 0d;

                foreach (var connectionLine2D in drd2DModel.SolverItems.OfType<ConnectionLine2D>()
                             .Where(x => x.MemberSegments.ContainsKey(bearingPlate)))
                {
                    foreach (var connection in connectionLine2D.MemberSegments)
                    {
                        if (connection.Key != bearingPlate)
                        {
                            // Only parts meshed in the wall pass contribute spacing. Consecutive
                            // nodes on each shared segment are measured.
                            if (dispatches.TryGetValue(connection.Key, out var connectedMesh))
                            {
                                foreach (var connectionSegment in connection.Value)
                                {
                                    var nodes = connectedMesh.Mesh.GetNodesOnSegment(connectionSegment.Segment);
                                    for (int i = 1; i < nodes.Count; i++)
                                    {
                                        minNodeDistance = Math.Min(minNodeDistance, nodes[i - 1].DistanceTo(nodes[i]));
                                    }
                                }
                            }
                        }
                        else if (connection.Value.Count > 0)
                        {
                            // The plate's first connected segment is located by reference on its
                            // outline, tracking each segment's start point so its length can be
                            // measured.
                            var plateSegment = connection.Value.FirstOrDefault().Segment;
                            var outline = bearingPlate.Geometry2D.Outline;
                            var segmentStart = (Point)outline.StartPoint;
                            foreach (var segment in outline.Segments)
                            {
                                if (segment == plateSegment)
                                {
                                    plateEdgeLength = segment.GetLength(ref segmentStart);
                                    break;
                                }

                                segmentStart = (Point)segment.EndPoint;
                            }

                            // If the segment is not on the outline, the openings are searched the
                            // same way.
                            if (plateEdgeLength.IsZero(1e-9))
                            {
                                foreach (var opening in bearingPlate.Geometry2D.Openings)
                                {
                                    segmentStart = (Point)opening.StartPoint;
                                    foreach (var segment in opening.Segments)
                                    {
                                        if (segment == plateSegment)
                                        {
                                            plateEdgeLength = segment.GetLength(ref segmentStart);
                                            break;
                                        }

                                        segmentStart = (Point)segment.EndPoint;
                                    }
                                }
                            }
                        }
                    }
                }

                // The plate element size comes from a 2/3 factor, the neighbour node spacing and
                // the edge length. The sizes list stays aligned with regionList.
                regionMeshSizes.Add(ComputeStepLength(2d / 3d, minNodeDistance, plateEdgeLength, 0));
                memberPartToRegionsDictionary.Add(bearingPlate.Geometry2D, bearingPlate);
            }

            // Plates are meshed with the collected support points, so their support nodes can be
            // placed in the plate meshes.
            meshInputs = MeshBuilder.BuildMesh(regionList, supportSoldierPoints, null, regionMeshSizes);
            if (meshInputs == null)
            {
                return null;
            }

            AddMeshInputs(meshInputs);

            return dispatches;

            // Maps each built mesh back to its member part through its region, then inserts any
            // fixed support nodes stored for that part.
            void AddMeshInputs(IEnumerable<MeshInputModel> inputs)
            {
                foreach (var meshInput in inputs)
                {
                    memberPartToRegionsDictionary.TryGetValue(meshInput.Mesh.Region, out var memberPart);
                    dispatches.Add(memberPart, meshInput);
                    if (fixedNodesByPart.TryGetValue(memberPart, out var fixedNodes))
                    {
                        foreach (var fixedNode in fixedNodes)
                        {
                            meshInput.Mesh.AddNode(fixedNode.Item1, fixedNode.Item2);
                        }
                    }
                }
            }

            // Prunes related segments in place, keeping only those lying on a union boundary
            // segment whose tangent points exactly along the load direction. A direction of (1,0)
            // against a boundary tangent of (-1,0) gives 180 degrees, so that segment is dropped.
            void KeepParallelSegments(IDictionary<MemberPart2D, IList<ISegment2D>> relatedSegments, Vector loadDirection)
            {
                IList<ISegment2D> parallelSegments = new List<ISegment2D>();
                var listOfSegments = relatedSegments.SelectMany(x => x.Value).ToList();
                // The outline and every opening are walked segment by segment, tracking each start
                // point for the tangent and point tests.
                foreach (var boundary in new[] { unionRegion.Outline }.Concat(unionRegion.Openings))
                {
                    var currenPointFormTo = (Point)boundary.StartPoint;
                    for (int j = 0; j < boundary.Segments.Count; j++)
                    {
                        if (listOfSegments.Count == 0)
                        {
                            break;
                        }

                        var currenSegmentFromTo = boundary.Segments[j];
                        ISegment2D currenSegment = null;
                        // A related segment matches the first boundary segment that contains its
                        // end point within 1e-6.
                        foreach (var segment in listOfSegments)
                        {
                            var currenPointHelper = (Point)segment.EndPoint;
                            if (currenSegmentFromTo.IsPointOnSegment(ref currenPointFormTo, ref currenPointHelper, 1e-6, out _))
                            {
                                currenSegment = segment;
                                break;
                            }
                        }

                        if (currenSegment != null)
                        {
                            var angle = Vector.AngleBetween(
                                currenSegmentFromTo.GetTangentOnSegment(ref currenPointFormTo, 0d), loadDirection);
                            if (angle.IsZero(Tolerance))
                            {
                                parallelSegments.Add(currenSegment);
                            }

                            // Each matched segment is removed from the pool, so it is tested
                            // against only one boundary segment, and the walk stops early once the
                            // pool is empty.
                            listOfSegments.Remove(currenSegment);
                        }

                        currenPointFormTo = (Point)currenSegmentFromTo.EndPoint;
                    }
                }

                foreach (var entry in relatedSegments)
                {
                    // The loop iterates over a copy, so segments can be removed from the original
                    // list while iterating.
                    foreach (var segment in entry.Value.ToList())
                    {
                        if (!parallelSegments.Contains(segment))
                        {
                            entry.Value.Remove(segment);
                        }
                    }
                }
            }

            // Creates the device node with Id -1 and records its point, size, connected walls and
            // any connected reinforcements in the shared lookups.
            void RegisterFixingDevice(FixingDevicePoint2D device, IDictionary<MemberPart2D, IList<ISegment2D>> relatedSegments)
            {
                var connectedItems = device.GetConnectedItems(model2D);
                var location = (Point)device.Point;
                // The node's Z coordinate is set to Tolerance only when the device has connected
                // items and tension stiffening is included. Otherwise it is 0.
                var deviceNode = new Node(
                    location.X,
                    location.Y,
                    connectedItems != null && IncludeTensionStiffening ? Tolerance : 0d);
                deviceNode.Id = -1;
                pointNodeLookup.Add(device.Point, deviceNode);
                pointDoubleValues.Add(device.Point, device.Size);
                pointMemberLists.Add(device.Point, relatedSegments.Where(x => x.Key is Wall2D).Select(x => x.Key).ToList());
                if (connectedItems != null)
                {
                    pointReinforcements.Add(device.Point, connectedItems.OfType<IReinforcement2D>().ToList());
                }
            }
        }
    }
}
