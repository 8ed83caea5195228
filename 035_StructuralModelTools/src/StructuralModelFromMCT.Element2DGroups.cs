/*
 * Builds the 2D region geometry of the structural model from 2D finite elements. GetNormalVectors
 * computes a label-to-normal map, and the grouping methods pass that map to CanJoin along with the
 * thickness and material maps, which are keyed by element label. CreatePolyLineFromEdges and
 * SetPolyLine turn node numbers into points through getPoint and add segments made by
 * CreateLine3D. Some methods change the lists they are given, removing elements or edges as they
 * use them.
 */
using AnalysisModel;
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using GALVENO.StructModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Follows a chain of node-number pairs into a closed polyline and removes each used edge
        /// from the caller's list, so edges off the chain stay behind. It needs at least one edge.
        /// With edges (1,2),(3,2),(3,1) it adds 1-2, then 2-3 because the second pair matches on
        /// Item2 and is walked backwards, then 3-1, which reaches the origin and stops.
        /// </summary>
        IPolyLine3D CreatePolyLineFromEdges(IList<Tuple<int, int>> edges, IDictionary<int, IPoint3D> nodes)
        {
            var nLast = 9999;
            IPolyLine3D polyLine3D = new PolyLine3D();
            var first = edges.FirstOrDefault();
            var nOrigin = first.Item1;
            nLast = first.Item2;
            var prevPoint = getPoint(nodes[nOrigin]);
            var nextPoint = getPoint(nodes[nLast]);
            polyLine3D.Add(CreateLine3D(prevPoint, nextPoint));
            var removed = edges.Remove(first);
            // An edge can match on either end, so the direction in which a pair is stored does not
            // matter.
            var existingEdge = edges.FirstOrDefault(e => e.Item1 == nLast || e.Item2 == nLast);
            while (existingEdge != null)
            {
                IPoint3D currPoint = null;
                if (existingEdge.Item1 == nLast)
                {
                    currPoint = getPoint(nodes[existingEdge.Item2]);
                    nLast = existingEdge.Item2;
                }
                else
                {
                    currPoint = getPoint(nodes[existingEdge.Item1]);
                    nLast = existingEdge.Item1;
                }
                polyLine3D.Add(CreateLine3D(nextPoint, currPoint));
                nextPoint = currPoint;
                removed = edges.Remove(existingEdge);
                // Stops when the walk returns to the starting node. If no connected edge remains,
                // the lookup below yields null and ends the loop, and Close still runs.
                if (nLast == nOrigin) break;
                existingEdge = edges.FirstOrDefault(e => e.Item1 == nLast || e.Item2 == nLast);
            }
            polyLine3D.Close();
            return polyLine3D;
        }
        /// <summary>
        /// Adds an element's outline to an existing polyline: N1 to N4 for quads and N1 to N3 for
        /// triangles, each ending back at N1. It does not call Close.
        /// </summary>
        void SetPolyLine(IPolyLine3D polyLine3D, IFemElement2D femReg, IDictionary<int, IPoint3D> nodes)
        {
            var point0 = getPoint(nodes[femReg.N1]);
            var point1 = getPoint(nodes[femReg.N2]);
            var point2 = getPoint(nodes[femReg.N3]);
            if (femReg.IsQuad)
            {
                var point3 = getPoint(nodes[femReg.N4]);
                polyLine3D.Add(CreateLine3D(point0, point1));
                polyLine3D.Add(CreateLine3D(point1, point2));
                polyLine3D.Add(CreateLine3D(point2, point3));
                polyLine3D.Add(CreateLine3D(point3, point0));
            }
            else
            {
                polyLine3D.Add(CreateLine3D(point0, point1));
                polyLine3D.Add(CreateLine3D(point1, point2));
                polyLine3D.Add(CreateLine3D(point2, point0));
            }
        }
        /// <summary>
        /// Groups elements greedily. The first remaining element seeds a region through
        /// CreateRegion2DInfo. Elements for which CanJoin returns true are then removed from a
        /// working copy, and the next seed is taken from what is left. The input list is not
        /// changed.
        /// </summary>
        IList<Region2DInfo> GetElem2DRegionsNew(IList<IFemElement2D> anmFemel2D, IDictionary<int, Vector3D> vectors)
        {
            var regions = new List<Region2DInfo>();
            var fems = anmFemel2D.ToList();
            int count = fems.Count();
            while (count > 0)
            {
                IFemElement2D first = fems.First();
                var thickness = 0;
                var nMat = 0;
                Vector3D normalVector;
                // The lookup results are ignored, so a label missing from a map yields the type's
                // default value.
                var foundThicknes = mapThicknessElem2D.TryGetValue(first.Label, out thickness);
                var foundMat = mapMaterialElem2D.TryGetValue(first.Label, out nMat);
                var found = vectors.TryGetValue(first.Label, out normalVector);
                var region = CreateRegion2DInfo(first, normalVector, thickness, nMat);
                regions.Add(region);
                fems.Remove(first);

                count--;
                // Ends early when the seed was the last element.
                if (count == 0) break;

                var prevCount = -1;
                // Repeats sweeps until one removes nothing. An element whose CanJoin result
                // changes after others were accepted in an earlier sweep is therefore still
                // considered for this region.
                while (fems.Count() != prevCount)
                {
                    prevCount = fems.Count();
                    // Removals are collected and applied after the sweep because a List cannot be
                    // modified while it is being enumerated.
                    List<IFemElement2D> treated = new List<IFemElement2D>();
                    foreach (var fem in fems)
                    {
                        foundThicknes = mapThicknessElem2D.TryGetValue(fem.Label, out thickness);
                        foundMat = mapMaterialElem2D.TryGetValue(fem.Label, out nMat);
                        found = vectors.TryGetValue(fem.Label, out normalVector);
                        if (CanJoin(region, fem, normalVector, thickness, nMat))
                            treated.Add(fem);
                    }
                    foreach (var fem in treated)
                    {
                        fems.Remove(fem);
                    }
                }
                count = fems.Count();
            }
            return regions;
        }
        /// <summary>
        /// Older grouping. It builds seed groups with GetGroupElem, merges group j into group i
        /// when any element of j can join i, and then drops the groups that merging left empty.
        /// </summary>
        [System.Obsolete]
        IList<IList<IFemElement2D>> GetElem2DRegions(IList<IFemElement2D> anmFemel2D, IDictionary<int, Vector3D> vectors)
        {
            var regions = new List<IList<IFemElement2D>>();
            var copyFems = anmFemel2D.ToList();
            while (copyFems.Count > 0)
            {
                var group = GetGroupElem(copyFems, vectors);
                regions.Add(group);
            }
            for (int i = 0; i < regions.Count; i++)
            {
                var master = regions[i];
                for (int j = 0; j < regions.Count; j++)
                {
                    if (i != j)
                    {
                        var slaves = regions[j];
                        if (GroupCanBeJoined(master, slaves, vectors))
                        {
                            // JoinGroup clears slaves, which remains in regions as an empty list
                            // until the filter below removes it.
                            JoinGroup(master, slaves);
                        }
                    }                    
                }
            }
            var newRegions = new List<IList<IFemElement2D>>();
            foreach (var region in regions)
            {
                // Collects empty groups, meaning those merged into another group, so they can be
                // removed.
                if(!region.Any())
                    newRegions.Add(region);
            }
            foreach (var region in newRegions)
            {
                regions.Remove(region);
            }
            return regions;
        }
        /// <summary>
        /// Returns true when at least one slave passes CanJoin against the masters, and false for
        /// an empty slave list.
        /// </summary>
        [System.Obsolete]
        bool GroupCanBeJoined(IList<IFemElement2D> masters, IList<IFemElement2D> slaves, IDictionary<int, Vector3D> vectors)
        {
            foreach (var slave in slaves)
            {
                if(CanJoin(slave, masters, vectors))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Moves the items into master and clears items, so each element ends up in one list only.
        /// </summary>
        [System.Obsolete]
        void JoinGroup(IList<IFemElement2D> master, IList<IFemElement2D> items)
        {
            foreach (var fem in items)
            {
                master.Add(fem);
            }
            items.Clear();
        }
        /// <summary>
        /// Removes the first element as a seed and then makes three passes over the rest. Each pass
        /// adds every element that CanJoin accepts against the growing group, so an element added
        /// earlier in a pass counts for later ones. Elements not reached remain in copyFems for
        /// later groups. Removing the seed makes copyFems shrink on every call.
        /// </summary>
        [System.Obsolete]
        IList<IFemElement2D> GetGroupElem(IList<IFemElement2D> copyFems, IDictionary<int, Vector3D> vectors)
        {
            var centralElem = copyFems[0];
            copyFems.RemoveAt(0);
            var group = new List<IFemElement2D>();
            group.Add(centralElem);
            for (int i = 0; i < 3; i++)
            {
                foreach (var item in copyFems)
                {
                    if (CanJoin(item, group, vectors))
                    {
                        group.Add(item);
                    }
                }
                foreach (var item in group)
                {
                    // Remove does nothing for group members already absent, such as the seed.
                    copyFems.Remove(item);
                }
            }            
            return group;
        }
        /// <summary>
        /// Maps each element label to the Z axis of the plane through nodes N1, N2 and N3; quads
        /// use only those three nodes. A duplicate label makes Dictionary.Add throw, and a missing
        /// node number throws KeyNotFoundException.
        /// </summary>
        IDictionary<int, Vector3D> GetNormalVectors(IList<IFemElement2D> copyFems, IDictionary<int, IPoint3D> anmNodes)
        {
            IDictionary<int, Vector3D> normalVectors = new Dictionary<int, Vector3D>();
            foreach (var fem in copyFems)
            {
                var point0 = anmNodes[fem.N1];
                var point1 = anmNodes[fem.N2];
                var point2 = anmNodes[fem.N3];

                var plane = Matrix44Helper.NewXYPlaneMatrix(point0, point1, point2, default(Plane));
                normalVectors.Add(fem.Label, plane.ZAxis());
            }
            return normalVectors;
        }
    }
}
