/*
 * Builds the 2D members of a structural model from imported finite-element plates, and adds
 * helpers that read chains of 1D members stored under consecutive ids. AddMembers2D first adds
 * each 2D FE element to the analysis mesh. It then turns each region from GetRegionFromAnm into an
 * IElement2D. SetRegion chains the region's boundary edges into contours and picks the outer one.
 * SetPropety copies thickness and material looked up through the first FE element's id, and the
 * local coordinate system comes from that same element's plane. The new element's id is finally
 * mapped to its FE elements.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ServicesCommon;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Collects the member ids on one side of memUid. Only the first element of members from
        /// and from+1 is compared. Example: from=10, to=14, memUid=12 gives [10, 11] when the end
        /// node of 10 is the start node of 11, and [14, 13] otherwise.
        /// </summary>
        private IList<int> GetsortedMems(int memUid, int from, int to, IContainer<IMember1D> contMems)
        {
            IList<int> list = new List<int>();
            IMember1D member1D = null;
            IMember1D member1D2 = null;
            if (contMems.Items.TryGetValue(from, out member1D) && contMems.Items.TryGetValue(from + 1, out member1D2))
            {
                int endNodeId = (member1D.Elements1D[0].Segment.EndPoint as IModelItem).Id;
                int startNodeId = (member1D2.Elements1D[0].Segment.StartPoint as IModelItem).Id;
                if (endNodeId == startNodeId)
                {
                    for (int i = from; i < memUid; i++)
                    {
                        list.Add(i);
                    }
                }
                else
                {
                    for (int memberId = to; memberId > memUid; memberId--)
                    {
                        list.Add(memberId);
                    }
                }
            }
            // The list is empty when from or from+1 is missing from the container.
            return list;
        }

        /// <summary>
        /// Sums line lengths over the inclusive range from..to and skips ids that are absent.
        /// Example: ids 3..5 with lengths 2 and 3 and no member 5 give 5.
        /// </summary>
        private double GetTaperedLen(int from, int to, IContainer<IMember1D> contMems)
        {
            IMember1D value = null;
            double length = 0.0;
            for (int i = from; i <= to; i++)
            {
                if (contMems.Items.TryGetValue(i, out value))
                {
                    length += value.Line.GetLength();
                }
            }
            return length;
        }

        private void AddMembers2D(IStructuralModel structuralModel, IAnalysisModel analysisModel)
        {
            // Debug.Assert is checked only in debug builds; a null mesh would fail on the next
            // AddElement call.
            Debug.Assert(analysisModel.FEMesh != null);
            foreach (IFemElement2D item in anmFemel2D)
            {
                analysisModel.FEMesh.AddElement(item);
            }
            IDictionary<int, Vector3D> nodes = GetUniqueNodes(anmFemel2D, analysisModel.Nodes);
            foreach (Region2DInfo item2 in GetRegionFromAnm(anmFemel2D, nodes))
            {
                // Regions without FE elements are skipped, so no element is created without a
                // contour or properties.
                if (item2.anmFemel2D.Count <= 0)
                {
                    continue;
                }
                IElement2D element2D = structuralModel.Geometry.CreateElement2D();
                // This default stays when SetPropety finds no thickness mapping for the region.
                element2D.Thickness = 0.2;
                element2D.Layer = structuralModel.Layers.ActiveLayer;
                SetRegion(element2D.Region3D, item2, analysisModel.Nodes);
                SetPropety(element2D, item2.anmFemel2D);
                // Fallback when no mapped material was found: the library entry under key -1 is
                // used as concrete, and its modulus and concrete flag are overwritten before
                // assignment.
                if (element2D.Material == null)
                {
                    IMatConcreteECEN concrete = structuralModel.Materials[-1] as IMatConcreteECEN;
                    concrete.ModulusElasticity = 16000000.0;
                    concrete.IsConcrete = true;
                    element2D.Material = concrete;
                }
                // The local system comes from the plane of the first FE element only, not from the
                // merged region contour.
                IRegion3D plane = new Region3D();
                SetContourLine(plane.ContourLine, item2.anmFemel2D[0], analysisModel.Nodes);
                IMatrix44 matrix = plane.GetBasePlaneCS();
                (element2D.Region3D as Region3D).LCS = new CoordSystemByVector(matrix.AxisX, matrix.AxisY, matrix.AxisZ);
                structuralModel.Geometry.Members.Elements2D.Add(element2D);
                analysisModel.Elements2DMap.Add(element2D.Id, item2.anmFemel2D);
            }
        }

        /// <summary>
        /// The whole region takes the thickness and material mapped to its first FE element. Each
        /// step needs two lookups (element id to property id, then property id to value), and
        /// nothing changes when either lookup misses.
        /// </summary>
        private void SetPropety(IElement2D elem2D, IList<IFemElement2D> reg)
        {
            if (reg.Count <= 0)
            {
                return;
            }
            int value = 0;
            int regionId = reg[0].Id;
            if (mapThicknessElem2D.TryGetValue(regionId, out value))
            {
                if (mapThickness.TryGetValue(value, out var value2))
                {
                    // For a varying thickness the larger end value is used, e.g. t_i=0.15 and
                    // t_j=0.25 give 0.25.
                    elem2D.Thickness = Math.Max(value2.t_i, value2.t_j);
                    elem2D.ThicknessType = value2.ThicknessType;
                }
            }
            if (mapMaterialElem2D.TryGetValue(regionId, out value))
            {
                if (mapMaterials.TryGetValue(value, out var value3))
                {
                    elem2D.Material = value3;
                }
            }
        }

        /// <summary>
        /// Merges the outlines of the given FE elements into one 3D polyline. Every outline is
        /// projected into the base plane of the first element so that Clipper can union them in 2D.
        /// </summary>
        private IPolyLine3D SetContourLine(IList<IFemElement2D> elems, IDictionary<int, IPoint3D> nodes)
        {
            if (elems.Count > 0)
            {
                IRegion3D region3D = new Region3D();
                SetContourLine(region3D.ContourLine, elems[0], nodes);
                IMatrix44 iMatrix = region3D.GetBasePlaneCS();
                IList<IRegion2D> list = new List<IRegion2D>();
                foreach (IFemElement2D elem in elems)
                {
                    IPolyLine3D line3D = new PolyLine3D();
                    SetContourLine(line3D, elem, nodes);
                    IRegion2D item = iMatrix.Transform(line3D).ConvertToRegion2D();
                    list.Add(item);
                }
                ClipperController clipperController = new ClipperController(5.0, 100000000.0, false);
                // All outlines go in as subject paths, so ExecuteRegion returns their union. Only
                // the outline of the first resulting region is kept, so its holes and any other
                // pieces are dropped.
                clipperController.AddPaths(list, ClipperLib.PolyType.ptSubject);
                IEnumerable<IRegion2D> enumerable = clipperController.ExecuteRegion();
                if (enumerable.Any())
                {
                    IPolyLine3D iPolyLine = enumerable.FirstOrDefault().Outline.ConvertToPolyline3D();
                    // The outline is mapped back to 3D with the same matrix, and MergeNodes joins
                    // coincident vertices.
                    iMatrix.InverseTransform(iPolyLine);
                    iPolyLine.MergeNodes();
                    return iPolyLine;
                }
            }
            // Null is returned for an empty element list or an empty union.
            return null;
        }

        /// <summary>
        /// Splits the region's boundary edges into groups that IsEqual links together. It builds
        /// one polyline per group, sets the outer one as the contour and adds the rest as internal
        /// contours.
        /// </summary>
        private void SetRegion(IRegion3D region, Region2DInfo regionInfo, IDictionary<int, IPoint3D> nodes)
        {
            if (regionInfo.anmFemel2D.Count <= 0)
            {
                return;
            }
            IList<IList<Tuple<int, int>>> list = new List<IList<Tuple<int, int>>>();
            List<Tuple<int, int>> remainingEdges = regionInfo.boundaryEdges.ToList();
            while (remainingEdges.Count > 0)
            {
                List<Tuple<int, int>> edgeGroup = new List<Tuple<int, int>>();
                Tuple<int, int> tuple = remainingEdges.First();
                edgeGroup.Add(tuple);
                remainingEdges.Remove(tuple);
                list.Add(edgeGroup);
                int lastCount = -1;
                // Each pass adds the remaining edges that IsEqual matches with any edge already in
                // the group. Passes repeat until a pass adds nothing, because an edge may match
                // only after a later edge has joined. Example: with edges A-B, C-D, B-C scanned in
                // that order, C-D joins only on the second pass.
                while (remainingEdges.Count != lastCount)
                {
                    lastCount = remainingEdges.Count;
                    List<Tuple<int, int>> joinedEdges = new List<Tuple<int, int>>();
                    foreach (Tuple<int, int> item in remainingEdges)
                    {
                        if (edgeGroup.FirstOrDefault((Tuple<int, int> b) => b.IsEqual(item)) != null)
                        {
                            edgeGroup.Add(item);
                            joinedEdges.Add(item);
                        }
                    }
                    // Edges are removed after the foreach, since removing from remainingEdges
                    // while enumerating it would throw InvalidOperationException.
                    foreach (Tuple<int, int> edge in joinedEdges)
                    {
                        remainingEdges.Remove(edge);
                    }
                }
            }
            if (!list.Any())
            {
                return;
            }
            IList<IPolyLine3D> contours = new List<IPolyLine3D>();
            foreach (IList<Tuple<int, int>> group in list)
            {
                contours.Add(SetContourLine(group, nodes));
            }
            if (!contours.Any())
            {
                return;
            }
            // A single contour is the outer boundary and gets no test.
            if (contours.Count == 1)
            {
                region.ContourLine = contours.First();
                return;
            }
            // Chooses the outer contour. contours[0] is the first candidate, and each other polyline
            // replaces it unless its probed vertex tests Superpart against the candidate.
            int outerIndex = 0;
            IPolyLine3D iPolyLine3D = contours[0];
            for (int i = 0; i < contours.Count; i++)
            {
                if (outerIndex == i)
                {
                    continue;
                }
                // Tests the first vertex of contours[i] against the current candidate with a
                // tolerance of 0.0001.
                IntersectionResults intersectionResults = PolygonExtension.Intersection(iPolyLine3D, contours[i].Segments[0].StartPoint, 0.0001, 0.0001, false);
                int j = 0;
                // While the result is Subpart or CoincidingVertex, the next end vertex is tested.
                // The walk stops at the last segment and keeps the last result.
                while (intersectionResults == IntersectionResults.Subpart || intersectionResults == IntersectionResults.CoincidingVertex)
                {
                    intersectionResults = PolygonExtension.Intersection(iPolyLine3D, contours[i].Segments[j].EndPoint, 0.0001, 0.0001, false);
                    j++;
                    if (j >= contours[i].Count)
                    {
                        break;
                    }
                }
                // Contours tested before the candidate changes are not compared with the new
                // candidate. Example: if contour 2 replaces contour 0, then contour 2 becomes
                // ContourLine and contours 0 and 1 become internal contours.
                if (intersectionResults != IntersectionResults.Superpart)
                {
                    iPolyLine3D = contours[i];
                    outerIndex = i;
                }
            }
            region.ContourLine = contours[outerIndex];
            // Every contour except the chosen outer one is added as an internal contour.
            for (int contourIndex = 0; contourIndex < contours.Count; contourIndex++)
            {
                if (outerIndex != contourIndex)
                {
                    region.InternalContourLines.Add(contours[contourIndex]);
                }
            }
        }
    }
}
