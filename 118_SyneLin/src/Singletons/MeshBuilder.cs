/*
 * Builds finite-element meshes for 2D regions, returning one MeshInputModel per region with its
 * elements, nodes and a NodeLookup of boundary-segment nodes. BuildMesh hands triangulation to
 * StructuralAnalysisDispatch and only groups the results per region. BuildMeshWithVertices first
 * runs CreateSegmentPoints, which turns each boundary segment into a sorted list of parameters in
 * [0,1]. That pipeline registers the given points on segments, copies locations between touching
 * segments, picks an element length per interval, subdivides, and converts the result to 2D
 * points. It then triangulates each region with TriaMeshCM2, merges the mesh vertices into the
 * shared point list, and feeds all triangles to Voronoi2DMesher for a polygonal tessellation.
 * ComputeReinforcementRatio and EstimateElementSize derive an element size from a member part's
 * material and geometry.
 */
using AnalysisModel;
using AnalysisModelCreator;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using IdeaMesher;
using SyneLin.DRDesign;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using InputTriangle = TriangleNet.IO.InputTriangle;
using ITriangle = TriangleNet.Geometry.ITriangle;
using MeshVertex = TriangleNet.Geometry.Vertex;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using Vertex = AnalysisModel.Vertex;

namespace Singletons
{
    static partial class MeshBuilder
    {
        /// <summary>
        /// Shared logger for both build methods; a failing mesh call is logged here instead of
        /// being rethrown.
        /// </summary>
        static readonly IIdeaLogger Logger = LoggerProvider.GetLogger(ResourceStrings.GetText(11319), default(LoggerCreationOptions));

        /// <summary>
        /// Create mesh of 2d regions
        /// </summary>
        /// <param name="regions">Result areas</param>
        /// <param name="points">Points</param>
        /// <param name="regionLines">Lines of regions</param>
        /// <param name="elementSizes">Element size for each 2d region</param>
        /// <returns></returns>
        internal static IList<MeshInputModel> BuildMesh(IList<IRegion2D> regions, IList<IPoint3D> points, IDictionary<IRegion2D, IList<IPolyLine2D>> regionLines, IList<double> elementSizes)
        {
            IList<IFemElement2D> regionElements;
            IList<IPoint3D> conPoints, conPoints2;
            // Performs the whole triangulation for this method; everything after the call only
            // regroups its output.
            var structureCreator = new StructuralAnalysisDispatch();
            var created2DFemElements = new List<IFemElement2D>(100);
            // Filled by CreateMeshOf2DRegions with the elements created for each region; a region
            // without an entry gets no MeshInputModel below.
            var regionToCreatedFem = new Dictionary<IRegion2D, IList<IFemElement2D>>(regions.Count);
            // Passed to CreateMeshOf2DRegions and read back afterwards to give each outline and
            // opening segment the points lying on it.
            var segmentToPoint = new Dictionary<ISegment2D, IList<IPoint3D>>();

            try
            {
                structureCreator.CreateMeshOf2DRegions(regions, points, created2DFemElements, regionToCreatedFem, regionLines, elementSizes, segmentToPoint, true);
            }
            catch (Exception ex)
            {
                // Any exception from meshing aborts the whole call with null, not an empty list,
                // so callers must check for null.
                Logger.LogError(ResourceStrings.GetText(11290), ex);
                return null;
            }

            var connectionList = new List<MeshInputModel>();
            // Output follows the order of regions but skips regions without elements, so list
            // positions need not match region indices.
            foreach (var region in regions)
            {
                var getSinleConnection = new MeshInputModel();
                if (regionToCreatedFem.TryGetValue(region, out regionElements))
                {
                    getSinleConnection.Elements = regionElements;
                    // Collects the member, slab, other and (when present) library part ids of
                    // every element; the set removes duplicates shared by many elements.
                    var pointSet = new HashSet<int>();
                    foreach (var element in regionElements)
                    {
                        var memberPart = pointSet.Add(element.MemberPartId);
                        var slabPart = pointSet.Add(element.SlabPartId);
                        var anotherPart = pointSet.Add(element.OtherPartId);

                        if (element.HasLibraryPart)
                        {
                            var newPart = pointSet.Add(element.LibraryPartId);
                        }
                    }
                    getSinleConnection.Nodes = new List<IPoint3D>();
                    // A point is kept when its IModelItem Id is among the collected ids; nodes
                    // keep the order of the points list.
                    foreach (var point in points)
                    {
                        if (pointSet.Contains((point as IModelItem).Id))
                        {
                            getSinleConnection.Nodes.Add(point);
                        }
                    }
                    connectionList.Add(getSinleConnection);

                    // set members to connection
                    var nodeLookup = new NodeLookup(region);

                    foreach (ISegment2D segment in region.Outline.Segments)
                    {
                        segmentToPoint.TryGetValue(segment, out conPoints);
                        // OfType keeps only Node instances from the points recorded for the
                        // segment.
                        nodeLookup.AddSegmentNodes(segment, conPoints.OfType<Node>().ToList());
                    }
                    foreach (IPolyLine2D opening in region.Openings)
                    {
                        foreach (ISegment2D segment in opening.Segments)
                        {
                            segmentToPoint.TryGetValue(segment, out conPoints2);
                            nodeLookup.AddSegmentNodes(segment, conPoints2.OfType<Node>().ToList());
                        }
                    }
                    getSinleConnection.NodeLookup = nodeLookup;
                }
            }
            return connectionList;
        }

        /// <summary>
        /// Create mesh of 2d regions
        /// </summary>
        /// <param name="regions">Result areas</param>
        /// <param name="points">Points of members and slabs</param>
        /// <param name="regionLines">Lines of 2D regions</param>
        /// <param name="elementSizes">Element size for each 2d region</param>
        /// <param name="vertices">Vertices of the polygonal mesh</param>
        /// <returns></returns>
        internal static IList<MeshInputModel> BuildMeshWithVertices(IList<IRegion2D> regions, IList<IPoint3D> points,
            IDictionary<IRegion2D, IList<IPolyLine2D>> regionLines, IList<double> elementSizes, IList<IVertex> vertices)
        {
            // Receivers for the TryGetValue calls that read segment nodes into the NodeLookup.
            IList<IPoint3D> pointLIst3D = null, pointList3D = null;
            // Maps each meshed region to its triangle elements.
            var meshPoints = new Dictionary<IRegion2D, IList<IFemElement2D>>(regions.Count);
            // Per boundary segment, the nodes that coincide with its division points, in division
            // order; an empty entry is created when the segment's region is reached.
            var segmentToPoint = new Dictionary<ISegment2D, IList<IPoint3D>>();
            // Highest existing Node ID; nodes created for mesh vertices take the following IDs,
            // e.g. a maximum of 42 makes the first new node 43.
            int maximalNodeID = (points == null || points.Count == 0) ? 0 : points.Max(e => (e as Node).ID);
            // Highest existing vertex ID; tessellation vertices are numbered from the next value.
            int maximalVertex = (vertices == null || vertices.Count == 0) ? 0 : vertices.Max(e => e.ID);
            // The given points projected to 2D; they act as fixed locations at which boundary
            // segments are split.
            List<Point> allPoints = points.Select(e => new Point(e.X, e.Y)).ToList();
            var resultFEMParts = new List<MeshInputModel>();
            IDictionary<ISegment2D, Point> segmentStarts;
            // Division points for every segment of every region; a segment object shared by two
            // regions is stored once, so both meshes use the same points along it.
            IDictionary<ISegment2D, IList<Point>> pointOn2DElem = CreateSegmentPoints(regions, elementSizes, allPoints, out segmentStarts);
            // This and availableIndex are parallel lists: triangle k came from the region whose
            // index is availableIndex[k].
            ICollection<ITriangle> availableTriangle2 = new List<ITriangle>();
            ICollection<int> availableIndex = new List<int>();
            // Collects only nodes created during meshing; the comparer treats vertices closer than
            // 0.001 as the same one.
            var uniqueVertices = new HashSet<MeshVertex>(new VertexProximityComparer(0.001));
            // Keyed by region index, so polygon regions reported by the Voronoi mesher can be
            // mapped back to their MeshInputModel.
            IDictionary<int, MeshInputModel> regionModels = new Dictionary<int, MeshInputModel>();
            // Ensures the nodes of a segment are gathered once, even when the segment borders two
            // regions.
            var processedSegments = new HashSet<ISegment2D>();

            for (int i = 0; i < regions.Count; i++)
            {
                var rtArea = regions[i];
                var availableLines = new List<ISegment2D>();
                var availablePolygon = new Polygon2D();
                foreach (var r in rtArea.Outline.Segments)
                {
                    // The outer polygon is the concatenation of the division points of the outline
                    // segments, in segment order.
                    availablePolygon.AddRange(pointOn2DElem[r]);
                    availableLines.Add(r);
                    if (!segmentToPoint.ContainsKey(r))
                    {
                        segmentToPoint.Add(r, new List<IPoint3D>());
                    }
                }
                var polylines = new List<IPolygon2D>();
                // Each opening becomes a separate polygon passed to the mesher as a hole.
                foreach (var polylines2D in rtArea.Openings)
                {
                    var polyTemp = new Polygon2D();
                    foreach (var line in polylines2D.Segments)
                    {
                        polyTemp.AddRange(pointOn2DElem[line]);
                        availableLines.Add(line);
                        if (!segmentToPoint.ContainsKey(line))
                        {
                            segmentToPoint.Add(line, new List<IPoint3D>());
                        }
                    }
                    polylines.Add(polyTemp);
                }
                // elementSizes must hold one size per region, in the same order as regions.
                double Thick = elementSizes[i];

                var meshTemp = new TriaMeshCM2();
                var allPointsOfMesh = new List<Vertex>();
                var triangles = new List<TriangleInfo>();
                try
                {
                    // Element indices in the result refer to positions in td.Points.
                    var td = meshTemp.CreateMesh(availablePolygon, polylines, Thick, 10);

                    // Local vertex IDs are positions in td.Points; they are translated to global
                    // node IDs further down.
                    for (int pointIn = 0; pointIn < td.Points.Count; pointIn++)
                    {
                        var frd = new Vertex();
                        frd.ID = pointIn;
                        frd.X = td.Points[pointIn].X;
                        frd.Y = td.Points[pointIn].Y;
                        allPointsOfMesh.Add(frd);
                    }

                    for (int a = 0; a < td.Elements.Count; a++)
                    {
                        // Only the first three indices of each element are read, so every element
                        // becomes a triangle.
                        IList<int> ids = td.Elements[a];
                        var t = new TriangleInfo();
                        t.VertexID.Add(ids[0]);
                        t.VertexID.Add(ids[1]);
                        t.VertexID.Add(ids[2]);
                        t.ID = a;
                        triangles.Add(t);
                    }
                }
                catch (Exception ex)
                {
                    // After a failure the region continues with whatever was collected, so it
                    // still gets a MeshInputModel and a regionModels entry.
                    Logger.LogError(ResourceStrings.GetText(11290), ex);
                }
                if (allPointsOfMesh != null && triangles != null)
                {
                    var allPointsAsSet = new TriangulationResult(allPointsOfMesh, triangles);

                    // Maps a local mesh vertex ID to the ID of the node that represents it in
                    // points.
                    var allPointsAsIdDictionary = new Dictionary<int, int>();
                    foreach (var vertex in allPointsOfMesh)
                    {
                        Node resultFEMPointsList = null;
                        var newNode = new Node(vertex.X, vertex.Y, 0d);
                        // Searches every point, including nodes added for earlier regions, so
                        // vertices on a shared edge reuse the node created by the first region.
                        var foundPoint2 = points.FirstOrDefault(p => GeomTools.IsEqual(p, newNode, 0.0001)) as Node;
                        // we are finding if mesh vertex have not already been created
                        if (foundPoint2 == null)
                        {
                            // Appends to the caller's points list, which grows by every new mesh
                            // vertex.
                            newNode.ID = (maximalNodeID = maximalNodeID + 1);
                            points.Add(newNode);
                            resultFEMPointsList = newNode; // point not found create new node

                            allPointsAsIdDictionary.Add(vertex.ID, resultFEMPointsList.ID);
                            var vecToBeAdd = new MeshVertex(vertex.X, vertex.Y);
                            vecToBeAdd.ID = newNode.ID;
                            // The new node's ID is carried on the Voronoi input vertex so its
                            // triangles can refer to it.
                            var added = uniqueVertices.Add(vecToBeAdd);
                        }
                        else
                        {
                            resultFEMPointsList = foundPoint2;
                            allPointsAsIdDictionary.Add(vertex.ID, resultFEMPointsList.ID);
                        }
                    }

                    // Walks all segments known so far; only segments of regions already reached
                    // have an entry, and each is handled once thanks to processedSegments.
                    foreach (var kvp in pointOn2DElem)
                    {
                        if (segmentToPoint.ContainsKey(kvp.Key))
                        {
                            if (!processedSegments.Contains(kvp.Key))
                            {
                                // Each division point is matched to the first node within 0.0001,
                                // so the nodes keep the order of the points along the segment.
                                foreach (Point p in kvp.Value)
                                {
                                    foreach (var node in points)
                                    {
                                        if (GeomTools.IsEqual(p, new Point(node.X, node.Y), 0.0001))
                                        {
                                            segmentToPoint[kvp.Key].Add(node);
                                            break;
                                        }
                                    }
                                }
                                processedSegments.Add(kvp.Key);
                            }
                        }
                    }
                    var newRegion = new MeshInputModel();

                    // Element IDs restart for each region, so the first triangle of every region
                    // gets 100000001 and IDs are unique only within one region.
                    int vertexIDGen = 100000000;
                    var tempResult = new List<IFemElement2D>();
                    foreach (var t in allPointsAsSet.Triangles)
                    {
                        IFemElement2D femElem2D = new FemElement2D();

                        femElem2D.ID = (vertexIDGen = vertexIDGen + 1);

                        // Translates local vertex IDs into global node IDs through the dictionary
                        // built above.
                        femElem2D.Node1Id = allPointsAsIdDictionary[t.VertexID[0]];
                        femElem2D.Node2Id = allPointsAsIdDictionary[t.VertexID[1]];
                        femElem2D.Node3Id = allPointsAsIdDictionary[t.VertexID[2]];
                        femElem2D.IsQuadrilateral = false;

                        tempResult.Add(femElem2D);
                    }

                    meshPoints.Add(rtArea, tempResult);

                    newRegion.Elements = tempResult;

                    // set lines to members and slabs
                    var membersInFem = new HashSet<int>();

                    // Same part-id gathering as in BuildMesh, used to pick this region's nodes
                    // from points.
                    foreach (var tempRs in tempResult)
                    {
                        var memberPart = membersInFem.Add(tempRs.MemberPartId);
                        var slabPart = membersInFem.Add(tempRs.SlabPartId);
                        var anotherPart = membersInFem.Add(tempRs.OtherPartId);

                        if (tempRs.HasLibraryPart)
                        {
                            var librariPart = membersInFem.Add(tempRs.LibraryPartId);
                        }
                    }
                    newRegion.Nodes = new List<IPoint3D>();

                    // set nodes to the 2dregion
                    foreach (var p in points)
                    {
                        if (membersInFem.Contains((p as IModelItem).Id))
                        {
                            newRegion.Nodes.Add(p);
                        }
                    }

                    // resultFEMParts keeps region order, and regionModels keys the same object by
                    // region index for the tessellation step.
                    resultFEMParts.Add(newRegion);
                    regionModels.Add(i, newRegion);

                    // set polylines to the 2dregion
                    var getPoly2DLines = new NodeLookup(rtArea);
                    foreach (var line in rtArea.Outline.Segments)
                    {
                        segmentToPoint.TryGetValue(line, out pointLIst3D);
                        getPoly2DLines.AddSegmentNodes(line, pointLIst3D.OfType<Node>().ToList());
                    }

                    foreach (var actualPolyLine in rtArea.Openings)
                    {
                        foreach (var line in actualPolyLine.Segments)
                        {
                            segmentToPoint.TryGetValue(line, out pointList3D);
                            getPoly2DLines.AddSegmentNodes(line, pointList3D.OfType<Node>().ToList());
                        }
                    }
                    newRegion.NodeLookup = getPoly2DLines;

                    // Each triangle is stored again in global node IDs together with its region
                    // index, as input for the Voronoi mesher.
                    foreach (var p in allPointsAsSet.Triangles)
                    {
                        var t = new InputTriangle(allPointsAsIdDictionary[p.VertexID[0]], allPointsAsIdDictionary[p.VertexID[1]], allPointsAsIdDictionary[p.VertexID[2]]);
                        availableTriangle2.Add(t);
                        availableIndex.Add(i);
                    }
                }
            }
            // Only vertices created during meshing are passed here; the triangles reference nodes
            // by ID.
            ICollection<MeshVertex> mesh0 = new List<MeshVertex>(uniqueVertices);
            var mesher = new Voronoi2DMesher(mesh0, availableTriangle2, availableIndex);
            // A null result means no region gets a tessellation, while the triangle meshes are
            // still returned.
            Voronoi2DMesh resultantMesh = mesher.CreateMesh();
            if (resultantMesh != null)
            {
                // Count before appending, so mesh point m ends up at vertices[firstNewVertex + m];
                // vertices must not be null here.
                int firstNewVertex = vertices.Count;
                for (int m = 0; m < resultantMesh.Points.Count; m++)
                {
                    Point p = resultantMesh.Points[m];
                    Vertex NewNode = new Vertex(p.X, p.Y, 0d);
                    // IDs continue after the previous maximum, e.g. maximalVertex 7 gives mesh
                    // point 0 the ID 8.
                    NewNode.ID = m + maximalVertex + 1;
                    vertices.Add(NewNode);
                }

                for (int polygonIndex = 0; polygonIndex < resultantMesh.Polygons.Count; polygonIndex++)
                {
                    // PolygonRegions holds the region index of each polygon, which selects the
                    // model; the tessellation is created when its first polygon arrives.
                    MeshInputModel meshElementsList = regionModels[resultantMesh.PolygonRegions[polygonIndex]];
                    if (meshElementsList.Tessellation == null)
                    {
                        meshElementsList.Tessellation = new VoronoiTessellation();
                    }
                    FemElement2DPoly elementOfMesh = new FemElement2DPoly();
                    int pointCount = resultantMesh.Polygons[polygonIndex].Count;

                    elementOfMesh.ID = resultantMesh.PolygonIds[polygonIndex];
                    for (int s = 0; s < pointCount; s++)
                    {
                        int vertexPos = resultantMesh.Polygons[polygonIndex][s];
                        // Polygon entries are positions in resultantMesh.Points, shifted by
                        // firstNewVertex to reach the vertices appended above.
                        IVertex nodeID = vertices[firstNewVertex + vertexPos];
                        elementOfMesh.VertexIds.Add(nodeID.ID);
                        // A vertex shared by several polygons is stored once per region
                        // tessellation.
                        if (!meshElementsList.Tessellation.Vertices.ContainsKey(nodeID.ID))
                        {
                            meshElementsList.Tessellation.Vertices.Add(nodeID.ID, nodeID);
                        }
                    }
                    meshElementsList.Tessellation.Elements.Add(elementOfMesh);
                }
            }
            return resultFEMParts;
        }

        /// <summary>
        /// Every segment starts with the locations 0 and 1, its two end points; later locations are
        /// inserted strictly between them.
        /// </summary>
        static IList<double> getPointLoc()
        {
            var ispp = new List<double>();
            ispp.Add(0d);
            ispp.Add(1d);
            return ispp;
        }

        /// <summary>
        /// Adds the parameter of each given point to the first segment it lies on, within a
        /// tolerance of 0.001.
        /// </summary>
        static void RegisterPointLocations(IDictionary<ISegment2D, IList<double>> locOFLine, IList<Point> pointList, IDictionary<ISegment2D, Point> allPoints)
        {
            // the points connecting multiple lines and having different locations on them
            // the splitting point is register to same location on all line it lies on

            if (pointList == null || pointList.Count == 0)
            {
                return;
            }

            // Working copy, so removing placed points leaves the caller's list unchanged.
            var tempPoint = pointList.ToList();
            foreach (var item in locOFLine)
            {
                if (tempPoint.Count == 0)
                {
                    return; // no point left, we are done
                }
                var currentPolylineParamList = item.Value;
                ISegment2D currentLine = item.Key;
                // The segment's start point is the reference from which the parameter along it is
                // measured.
                Point currentLinePoint = allPoints[currentLine];
                double newParam;
                // Iterates a snapshot because placed points are removed from tempPoint inside the
                // loop.
                foreach (Point point in tempPoint.ToList())
                {
                    Point node = point;
                    // compute the parameter of the point on the segment
                    if (GeomTools.IsPointOnSegment(currentLine, ref currentLinePoint, ref node, 0.001, out newParam))
                    {
                        InsertLocation(newParam, currentPolylineParamList);
                        // A point is placed on one segment only; SynchronizeLocations later copies
                        // it to other segments it also lies on.
                        bool rem = tempPoint.Remove(point);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a parameter into a sorted location list unless it coincides with an existing one
        /// within 0.0005, e.g. [0, 0.5, 1] with 0.3 becomes [0, 0.3, 0.5, 1].
        /// </summary>
        static void InsertLocation(double foundLoc, IList<double> currentLineLocations)
        {
            // Values at or beyond the ends are dropped because 0 and 1 are already in every list.
            if (foundLoc <= 0)
            {
                return;
            }
            if (foundLoc >= 1)
            {
                return;
            }
            // Checks each adjacent pair; a value near an existing interior location replaces it,
            // e.g. 0.5003 replaces 0.5 in [0, 0.5, 1].
            for (int indx = 0; indx < currentLineLocations.Count - 1; indx++)
            {
                double actual = currentLineLocations[indx];
                double next = currentLineLocations[indx + 1];
                if (GeomTools.IsEqual(actual, foundLoc, 0.0005))
                {
                    // the same number or very close
                    if (0 < indx)
                    {
                        currentLineLocations[indx] = foundLoc;
                    }
                    return; // the same point
                }
                if (GeomTools.IsEqual(next, foundLoc, 0.0005))
                {
                    // the same number or very close
                    if (indx < currentLineLocations.Count - 2)
                    {
                        currentLineLocations[indx + 1] = foundLoc;
                    }
                    return; //  the same point
                }
                if (actual < foundLoc && foundLoc < next)
                {
                    currentLineLocations.Insert(indx + 1, foundLoc);
                    return; // new point inserted
                }
            }
        }

        /// <summary>
        /// For every pair of distinct segments, copies each location of one to the other when its
        /// point lies on the other within 0.001, in both directions.
        /// </summary>
        static void SynchronizeLocations(IDictionary<ISegment2D, IList<double>> locOFLine, IDictionary<ISegment2D, Point> segmentStarts)
        {
            // the point are not changed
            // this function says, that all points on a lines are also on another, connected, line

            var andexAsList = locOFLine.ToList();

            // The counter runs one ahead of the outer position, so the inner loop starts at the
            // next segment and each unordered pair is visited once.
            int andex = 0;
            foreach (var kvp in locOFLine)
            {
                andex++;
                IList<double> locOfActualLine = kvp.Value;
                ISegment2D actualLine = kvp.Key;
                for (int i = andex; i < andexAsList.Count; i++)
                {
                    var otherLine = andexAsList[i].Key;
                    if (actualLine == otherLine)
                    {
                        continue;
                    }
                    var otherLoc = andexAsList[i].Value;
                    // Both directions are needed: points of the first segment on the second, then
                    // points of the second on the first.
                    ProjectLocations(actualLine, segmentStarts[actualLine], locOfActualLine, otherLine, segmentStarts[otherLine], otherLoc);
                    ProjectLocations(otherLine, segmentStarts[otherLine], otherLoc, actualLine, segmentStarts[actualLine], locOfActualLine);
                }
            }
        }

        /// <summary>
        /// For each interval between adjacent locations, picks an element length; the result holds
        /// one value per interval, matching the lists that DivideSegments walks.
        /// </summary>
        static IDictionary<ISegment2D, IList<double>> ComputeElementLengths(IDictionary<ISegment2D, IList<double>> locOFLine, IDictionary<ISegment2D, double> lengths, IDictionary<ISegment2D, Point> segmentStarts)
        {
            // parts of a line lying on another line get the smaller element length of both
            double foundLoc;
            IDictionary<ISegment2D, IList<double>> result = new Dictionary<ISegment2D, IList<double>>();
            foreach (var kvp in locOFLine)
            {
                ISegment2D line = kvp.Key;
                IList<double> locOfPoints = kvp.Value;
                IList<double> elementLengths = new List<double>();
                result.Add(line, elementLengths);
                IList<Point> pointsOnLine = GetPointsOnSegment(line, locOfPoints, segmentStarts[line]);
                for (int i = 0; i < pointsOnLine.Count - 1; i++)
                {
                    bool found = false;
                    foreach (var other in locOFLine)
                    {
                        ISegment2D otherLine = other.Key;
                        if (otherLine != line)
                        {
                            Point otherStart = segmentStarts[otherLine];
                            Point testedPoint = pointsOnLine[i];
                            // An interval counts as shared when both its end points lie on the
                            // other segment, within 0.001.
                            if (GeomTools.IsPointOnSegment(otherLine, ref otherStart, ref testedPoint, 0.001, out foundLoc))
                            {
                                testedPoint = pointsOnLine[i + 1];
                                if (GeomTools.IsPointOnSegment(otherLine, ref otherStart, ref testedPoint, 0.001, out foundLoc))
                                {
                                    // Shared intervals take the smaller size, e.g. sizes 0.5 and
                                    // 0.2 give 0.2, so both sides are divided alike.
                                    elementLengths.Add(GetMinimalLength(line, otherLine, lengths));
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!found)
                    {
                        // Passing the same segment twice returns its own size.
                        elementLengths.Add(GetMinimalLength(line, line, lengths));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A segment missing from lengths reads as 0, which then wins the comparison.
        /// </summary>
        static double GetMinimalLength(ISegment2D startLine, ISegment2D endLine, IDictionary<ISegment2D, double> lengths)
        {
            double result1;
            lengths.TryGetValue(startLine, out result1);

            double result2;
            lengths.TryGetValue(endLine, out result2);

            if (result1 < result2)
            {
                return result1;
            }

            return result2;
        }

        /// <summary>
        /// Converts parameters along the segment into 2D points, measured from the given start
        /// point.
        /// </summary>
        static IList<Point> GetPointsOnSegment(ISegment2D segment, IList<double> locOFPoints, Point startPoint)
        {
            IList<Point> points = new List<Point>();
            foreach (var ld in locOFPoints)
            {
                Point newPoint = segment.GetPointOnSegment(ref startPoint, ld);
                points.Add(newPoint);
            }
            return points;
        }

        /// <summary>
        /// For each location on the first segment, computes its point and, when that point lies on
        /// currLine within 0.001, inserts its parameter into currLine's list.
        /// </summary>
        static void ProjectLocations(ISegment2D segment, Point originaPoint, IList<double> lrList, ISegment2D currLine, Point cl2d, IList<double> currLRList)
        {
            double foundLoc;
            for (int i = 0; i < lrList.Count; i++)
            {
                double loc = lrList[i];

                Point newPointOfI = segment.GetPointOnSegment(ref originaPoint, loc);

                if (GeomTools.IsPointOnSegment(currLine, ref cl2d, ref newPointOfI, 0.001, out foundLoc))
                {
                    InsertLocation(foundLoc, currLRList);
                }
            }
        }

        /// <summary>
        /// Create dictionary of lines and the points dividing them. Locations of the points
        /// indicate the finite element size on lines and are unique for each line connection
        /// </summary>
        static IDictionary<ISegment2D, IList<Point>> CreateSegmentPoints(IList<IRegion2D> regions, IList<double> elementSizes, IList<Point> Points, out IDictionary<ISegment2D, Point> segmentStarts)
        {
            // Start point of each segment, found by walking the polyline: the first segment starts
            // at the polyline start, each later one at the previous segment's end.
            segmentStarts = new Dictionary<ISegment2D, Point>();
            IDictionary<ISegment2D, double> lengths = new Dictionary<ISegment2D, double>();
            IDictionary<ISegment2D, IList<Point>> pointOn2DElem = new Dictionary<ISegment2D, IList<Point>>();
            int i = 0;
            IDictionary<ISegment2D, IList<double>> locOFLine = new Dictionary<ISegment2D, IList<double>>();

            foreach (var area in regions)
            {
                // i counts regions, so each region's segments get that region's element size.
                double Divison = elementSizes[i++];
                IdaComPoint2D lastPoint = area.Outline.StartPoint;

                foreach (ISegment2D line in area.Outline.Segments)
                {
                    // A segment already met in an earlier region keeps that region's start point
                    // and size.
                    if (!locOFLine.ContainsKey(line))
                    {
                        segmentStarts.Add(line, (Point)lastPoint);
                        IList<double> locations = getPointLoc();
                        locOFLine.Add(line, locations);
                        lengths.Add(line, Divison);
                    }
                    lastPoint = line.EndPoint;
                }

                foreach (var pline in area.Openings)
                {
                    lastPoint = pline.StartPoint;
                    foreach (var line in pline.Segments)
                    {
                        if (!locOFLine.ContainsKey(line))
                        {
                            segmentStarts.Add(line, (Point)lastPoint);
                            IList<double> locations = getPointLoc();
                            locOFLine.Add(line, locations);
                            lengths.Add(line, Divison);
                        }
                        lastPoint = line.EndPoint;
                    }
                }
            }

            // The order matters: locations must be complete before element lengths are chosen,
            // because ComputeElementLengths produces one value per interval and DivideSegments
            // indexes those values by interval.
            RegisterPointLocations(locOFLine, Points, segmentStarts);
            SynchronizeLocations(locOFLine, segmentStarts);

            // element lengths for the parts of lines
            var changedLocLine = ComputeElementLengths(locOFLine, lengths, segmentStarts);
            // DivideSegments turns each interval into finer parameters, and GeneratePoints
            // converts them into the 2D points returned.
            GeneratePoints(DivideSegments(locOFLine, changedLocLine, segmentStarts), pointOn2DElem, segmentStarts);
            return pointOn2DElem;
        }

        /// <summary>
        /// Converts each segment's parameters into 2D points from its start point; a segment
        /// already in generatedPoints keeps its existing points.
        /// </summary>
        static void GeneratePoints(IDictionary<ISegment2D, IList<double>> locOFLine, IDictionary<ISegment2D, IList<Point>> generatedPoints, IDictionary<ISegment2D, Point> allPoints)
        {
            // computation of points for splitting of the lines
            foreach (var line in locOFLine)
            {
                ISegment2D segment = line.Key;
                IList<double> locOFPoints = line.Value;
                IList<Point> points = new List<Point>();
                Point start = allPoints[segment];
                if (!generatedPoints.ContainsKey(segment))
                {
                    // get points of line
                    generatedPoints.Add(segment, points);
                    foreach (double d in locOFPoints)
                    {
                        Point point = segment.GetPointOnSegment(ref start, d);
                        points.Add(point);
                    }
                }
            }
        }

        static IDictionary<ISegment2D, IList<double>> DivideSegments(IDictionary<ISegment2D, IList<double>> locOFLine, IDictionary<ISegment2D, IList<double>> lineElementLengths, IDictionary<ISegment2D, Point> segmentStarts)
        {
            IDictionary<ISegment2D, IList<double>> changedLocLine = new Dictionary<ISegment2D, IList<double>>();
            // Used only when a segment has no entry in lineElementLengths; otherwise the length
            // for each interval comes from that list.
            double devision = 0.1;
            IList<double> elementLengths;
            foreach (var line in locOFLine)
            {
                IList<double> lrList = line.Value; // locations
                ISegment2D currLine = line.Key; // line
                bool parseResult = lineElementLengths.TryGetValue(currLine, out elementLengths);
                IList<double> currLRList = new List<double>();

                for (int i = 0; i < lrList.Count - 1; i++)
                {
                    double param1 = lrList[i];
                    double param2 = lrList[i + 1];
                    if (elementLengths != null)
                    {
                        devision = elementLengths[i];
                    }
                    // DivideInterval writes the subdivided parameters of every interval of the
                    // segment into one new list.
                    DivideInterval(currLine, segmentStarts[currLine], param1, param2, devision, currLRList);
                }
                changedLocLine.Add(currLine, currLRList);
            }

            return changedLocLine;
        }

        /// <summary>
        /// Returns an element size for a member part and sets s to its characteristic dimension.
        /// </summary>
        internal static double ComputeReinforcementRatio(double sizeMultilier, MemberPart2D memberpart,
            DRDAnalysisModelSetup anModelsetup, out double s)
        {
            System.Windows.Rect boundingRect;
            // For concrete, the shorter side of the bounding rectangle divided by
            // NumberOfElementsConcrete times the multiplier, capped at MaxElementSizeConcrete;
            // e.g. a 0.3 by 0.6 rectangle, 10 elements and multiplier 1 give 0.03.
            if (memberpart.Material is GALVENO.StructModel.Libraries.Material.IMatConcrete)
            {
                boundingRect = memberpart.Geometry.Outline.GetBoundingRect();
                s = Math.Min(boundingRect.Width, boundingRect.Height);
                return Math.Min(s / (anModelsetup.NumberOfElementsConcrete * sizeMultilier), anModelsetup.MaxElementSizeConcrete);
            }
            // Steel follows the same rule with the steel count and maximum.
            if (memberpart.Material is GALVENO.StructModel.Libraries.Material.IMatSteel)
            {
                boundingRect = memberpart.Geometry.Outline.GetBoundingRect();
                s = Math.Min(boundingRect.Width, boundingRect.Height);
                return Math.Min(s / (anModelsetup.NumberOfElementsSteel * sizeMultilier), anModelsetup.MaxElementSizeSteel);
            }
            // Other materials use the geometric estimate; a result below 0.0001 falls back to the
            // bounding-rectangle rule with the concrete count.
            double a = EstimateElementSize(memberpart.Geometry, anModelsetup, out s) / (anModelsetup.NumberOfElements * sizeMultilier);
            if (a < 0.0001)
            {
                var boundingBox = memberpart.Geometry.Outline.GetBoundingRect();
                s = Math.Min(boundingBox.Width, boundingBox.Height);
                a = s / (anModelsetup.NumberOfElementsConcrete * sizeMultilier);
            }
            // The concrete maximum also caps sizes for materials other than concrete and steel.
            return Math.Min(a, anModelsetup.MaxElementSizeConcrete);
        }

        /// <summary>
        /// Function estimate the size of elemtns for FEM mesh depending on the geometry
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="anModelsetup"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        static double EstimateElementSize(IRegion2D polygon, DRDAnalysisModelSetup anModelsetup, out double s)
        {
            // The locator finds where rays cross the region boundary; the inside test decides
            // which crossings enclose material.
            IntersectionLocator2D currIntersectionLocator = new IntersectionLocator2D();
            PointInsideRegion2D pointInside17 = new PointInsideRegion2D(polygon);
            pointInside17.Method = PointInsideRegion2D.MethodType.IncreasingVectorCount;
            // Rays are cast from the centroid of the region.
            var characteristics22 = CharacteristicsCalculator.Calculate(new CharacteristicsSettings(), polygon);
            var pointInside16 = new Point(characteristics22.CentroidX, characteristics22.CentroidY);
            // Lengths of the shortest inside chords along the horizontal and the vertical
            // direction through the centroid.
            var x = LengthToPoint(pointInside16, new Vector(1, 0));
            var y = LengthToPoint(pointInside16, new Vector(0, 1));
            var pomval = Math.Min(x, y);

            // limit the number of elements to 5000
            s = pomval;
            double val = pomval / anModelsetup.NumberOfElements;
            // When area over the element area exceeds 5000, the size is raised so the count equals
            // 5000, e.g. area 10, chord 0.1 and 10 elements give 100000, so the result becomes
            // sqrt(10/5000)*10, about 0.447.
            if ((int)(characteristics22.Area / (val * val)) > 5000)
            {
                pomval = Math.Sqrt(characteristics22.Area / 5000.0) * anModelsetup.NumberOfElements;
            }
            return pomval;

            // Returns the shortest distance between consecutive crossings whose midpoint lies
            // inside the region, or positive infinity when no midpoint is inside.
            double LengthToPoint(Point origin, Vector Vx)
            {
                var valuesOfLengths = currIntersectionLocator.FindIntersections(polygon, ref origin, ref Vx).Select(d => d.Point).ToArray();
                int number = valuesOfLengths.Length;
                double minimal = double.PositiveInfinity;
                for (int k = 1; k < number; k++)
                {
                    Point previous = valuesOfLengths[k - 1];
                    Point current = valuesOfLengths[k];
                    var vkActual = new Point((previous.X + current.X) / 2d, (previous.Y + current.Y) / 2d);
                    if (pointInside17.IsInside(ref vkActual, 1e-12))
                    {
                        double dd;
                        Vector difference = current - previous;
                        // Squared lengths are compared, and the square root is taken once at the
                        // end.
                        dd = difference.LengthSquared;
                        if (dd < minimal)
                        {
                            minimal = dd;
                        }
                    }
                }
                return Math.Sqrt(minimal);
            }
        }

        /// <summary>
        /// Treats two mesh vertices as equal when their Euclidean distance is below the cutoff.
        /// </summary>
        class VertexProximityComparer : IEqualityComparer<MeshVertex>
        {
            private readonly double Cutoff;

            internal VertexProximityComparer(double cutoff)
            {
                this.Cutoff = cutoff;
            }

            public bool Equals(MeshVertex x, MeshVertex y)
            {
                return Math.Sqrt((x.X - y.X) * (x.X - y.X) + (x.Y - y.Y) * (x.Y - y.Y)) < Cutoff;
            }

            /// <summary>
            /// Hash combines the cell indices (int)(X/Cutoff) and (int)(Y/Cutoff), e.g. X 0.0123
            /// with cutoff 0.001 gives 12.
            /// </summary>
            public int GetHashCode(MeshVertex obj)
            {
                var one = (int)(obj.X / Cutoff);
                var hash = one.GetHashCode();
                one = (int)(obj.Y / Cutoff);
                return hash ^ one.GetHashCode();
            }
        }

        /// <summary>
        /// Holds the vertices and triangles of one region's mesh, in local vertex IDs.
        /// </summary>
        class TriangulationResult
        {
            IList<Vertex> vertices;
            IList<TriangleInfo> triangles;

            public TriangulationResult(IList<Vertex> vertices, IList<TriangleInfo> triangles)
            {
                Vertices = vertices;
                Triangles = triangles;
            }

            public IList<Vertex> Vertices
            {
                get { return vertices; }
                set { vertices = value; }
            }

            public IList<TriangleInfo> Triangles
            {
                get { return triangles; }
                set { triangles = value; }
            }
        }

        /// <summary>
        /// One triangle of a region mesh: its three local vertex IDs and its position in the
        /// element list.
        /// </summary>
        class TriangleInfo
        {
            List<int> vertexIDs;
            int id;

            public TriangleInfo()
            {
                VertexID = new List<int>();
            }

            public List<int> VertexID
            {
                get { return vertexIDs; }
                set { vertexIDs = value; }
            }

            public int ID
            {
                get { return id; }
                set { id = value; }
            }
        }
    }
}
