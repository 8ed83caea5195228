/*
 * Helpers for the structure analysis dispatcher that find the substructure plate or beam matching
 * a load's geometry and gather the finite elements that load acts on. The lookups walk the shared
 * structure's substructures and connections, and the element gatherers read the analysis model's
 * per-plate element lists and node set. The beam found by MemberSubstructure is the beam the
 * AddElems overloads take, and both overloads append to a list owned by the caller. AreaNodes then
 * reduces a gathered element list to its distinct node ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Geometry3D;

using AnalysisModel;

using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;

namespace PrideZa.AnalysisModelCreatorStructure
{
    public partial class StructureAnalysisDispatcher
    {
        /// <summary>
        /// Get plate if there is some plate on the region in 3d.
        /// </summary>
        /// <param name="geometry">The region in space to search for plate, should contains the plate.</param>
        /// <returns>The plate in the region or null if there is no plate.</returns>
        private IPlate PlateSubstructure(IRegion3D geometry)
        {

            // Substructures, beams and plates are searched in enumeration order, so when several
            // plates lie inside the region the first one met is returned.
            foreach (var subStructure in structure.Substructures)
                foreach (var beam in subStructure.Beams)
                    foreach (var plate in beam.Value.Plates)
                        if (geometry.Contains(plate.Value.Region))
                            return plate.Value;
            return null;
        }

        private IConnectedBeam MemberSubstructure(IPolyLine3D loadPolyLine)
        {
            // Only beams whose part is parallel to the load line count; the parallel beam of the
            // matching substructure is returned.
            var member = structure.Substructures.FirstOrDefault(subStructure => subStructure.Beams.FirstOrDefault(beam => loadPolyLine.IsParallelTo(beam.Value.Part)).Value != null);
            // When no beam is parallel, FirstOrDefault on the beam dictionary yields a default
            // pair whose Value is null, so that substructure is skipped and null here means no
            // parallel beam anywhere.
            if (member == null)
                return null;
            return member.Beams.Values.FirstOrDefault(beam => loadPolyLine.IsParallelTo(beam.Part));
        }

        /// <summary>
        /// Appends the elements of every plate of the beam whose part type equals the given type;
        /// plates with no entry in the per-plate element map add nothing, and elements are not
        /// checked for duplicates.
        /// </summary>
        private void AddElems(IConnectedBeam beam, IList<IFemElement2D> femElemsAll, ConnectionPartType topFlange)
        {
            if (beam != null)
            {
                foreach (var plate in beam.Plates)
                {
                    if (plate.Value.PartType == topFlange)
                    {
                        IList<IFemElement2D> elems;
                        if (analysisModel.PointElementsInBoundingBox.TryGetValue(plate.Value.Id, out elems))
                        {
                            femElemsAll.AddRange(elems);
                        }
                    }
                }
            }
        }

        private void AddElems(IConnectedBeam beam, IList<IFemElement2D> femElemsAll, GALVENO.StructModel.Loading.ILoadOnLine loadLine)
        {
            if (beam != null)
            {
                // The load's start and end positions are turned into points on its segment and
                // then into the beam's local system, so the load's extent along the beam becomes
                // an X interval.
                IPoint3D startPt = GeomOperation.GetPointOnSegment(loadLine.Segment, loadLine.StartPosition);
                IPoint3D endPt = GeomOperation.GetPointOnSegment(loadLine.Segment, loadLine.EndPosition);
                IPoint3D minPt = beam.LCS.TransformToLCS(startPt);
                IPoint3D maxPt = beam.LCS.TransformToLCS(endPt);

                if (minPt.X > maxPt.X)
                {
                    IPoint3D tmp = minPt;
                    minPt = maxPt;
                    maxPt = tmp;
                }

                // A load shorter than one mesh element could miss every element centre, so it is
                // widened by half the maximum size on each side; for example X from 1.00 to 1.02
                // with MaxSize 0.1 becomes 0.95 to 1.07.
                if ((maxPt.X - minPt.X) < analysisModel.ThicknessMeshSizeConstraints.MaxSize)
                {
                    minPt.X = minPt.X - analysisModel.ThicknessMeshSizeConstraints.MaxSize * 0.5;
                    maxPt.X = maxPt.X + analysisModel.ThicknessMeshSizeConstraints.MaxSize * 0.5;
                }

                // Node ids must be unique for ToDictionary, and each element's centre id must be
                // among them or the lookup below throws.
                Dictionary<int, IPoint3D> nodes = analysisModel.Nodes.ToDictionary(n => (n as Node).Id, n => n);
                foreach (var plate in beam.Plates)
                {
                    IList<IFemElement2D> elems;
                    if (analysisModel.PointElementsInBoundingBox.TryGetValue(plate.Value.Id, out elems))
                    {
                        foreach (var elem in elems)
                        {
                            var tmp = nodes[elem.CenterId];
                            var tmpLocal = beam.LCS.TransformToLCS(tmp);
                            // An element is taken only when its centre node's local X falls inside
                            // the interval, ends included.
                            if ((minPt.X <= tmpLocal.X) && (tmpLocal.X <= maxPt.X))
                            {
                                femElemsAll.Add(elem);
                            }
                        }
                    }
                }
            }
        }

        private bool ContainsAnchoring()
        {
            // Returns true at the first connection that reports a non-null, non-empty set of
            // anchor grids.
            foreach (var subStructure in structure.Connections)
            {
                var anchors = subStructure.GetAnchorGrids();
                if ((anchors != null) && anchors.Any())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns each node id once, in first-seen order, and N3 is read only for quadrilateral
        /// connectivity; an empty element list gives an empty result.
        /// </summary>
        private IList<int> AreaNodes(IList<IFemElement2D> femElems)
        {
            IList<int> bucketNodes = new List<int>();

            foreach (var el in femElems)
            {
                if (!bucketNodes.Contains(el.CenterId))
                    bucketNodes.Add(el.CenterId);
                if (!bucketNodes.Contains(el.N1Id))
                    bucketNodes.Add(el.N1Id);
                if (!bucketNodes.Contains(el.N2Id))
                    bucketNodes.Add(el.N2Id);
                if (el.IsConnectivityQuadrilateral)
                {
                    if (!bucketNodes.Contains(el.N3Id))
                        bucketNodes.Add(el.N3Id);
                }
            }
            return bucketNodes;
        }

    }
}
