/*
 * Works out, for each element of the given members, the relative positions along it where tendon
 * points fall, and hands these to model segmentation before prestress loads are applied.
 * GetPointsForMeshFromTendons builds a point list per tendon, projects every point onto each
 * element of the member and merges near-duplicates. The three Transform methods share that step.
 * They differ only in which segmentation call receives the points, and each then passes the
 * caller's impulse map and the returned one to the prestress shifting call.
 */
using CI.Geometry3D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.Prestress;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Returns a map from element to sorted relative parameters in [0, 1]; an element whose
        /// member yields no tendon list gets no entry.
        /// </summary>
        public static IDictionary<IElement1D, IList<double>> GetPointsForMeshFromTendons(IEnumerable<ITendon> allTendons,
            IList<IMember1D> members, IDictionary<ITendon, ITendonResult> tendonResultsMap)
        {
            var pointsFromTendons = new Dictionary<IElement1D, IList<double>>();
            // Only these two inputs are checked for null; a null members list fails in the loop
            // below.
            if (allTendons == null || tendonResultsMap == null)
                return pointsFromTendons;

            // The four characteristic positions whose loss points are added between a tendon's
            // first and last loss points.
            var idealPoints = new List<CharacteristicPoint>();
            idealPoints.Add(CharacteristicPoint.PrincipleStart);
            idealPoints.Add(CharacteristicPoint.PrincipleEnd);
            idealPoints.Add(CharacteristicPoint.LinearAnchorageStart);
            idealPoints.Add(CharacteristicPoint.LinearAnchorageEnd);

            foreach (var member in members)
            {
                var tendons = member.Tendons(allTendons);
                // Stays null when the member reports no tendon list, and the elements loop then
                // adds nothing for this member.
                Dictionary<ITendon, List<ITendonPoint3D>> tempResult = null;
                if (tendons != null)
                {
                    tempResult = new Dictionary<ITendon, List<ITendonPoint3D>>();
                    foreach (var tendon in tendons)
                    {
                        // Every tendon of the member must be a key in the map, since the
                        // dictionary indexer throws for a missing key.
                        var tendonResult = tendonResultsMap[tendon];
                        // Tendons without short-term loss points contribute no points at all.
                        if (tendonResult != null && tendonResult.ShortTermLosses != null && tendonResult.ShortTermLosses.Any())
                        {
                            var newList = new List<ITendonPoint3D>();
                            newList.Add(ITendonPointExtensions.Create(tendonResult.ShortTermLosses.First()));

                            foreach (var idealPoint in idealPoints)
                            {
                                double pos = 0;
                                if (PrestressForcesHolder.PtHasValue(tendonResult, idealPoint, out pos))
                                {
                                    // Matches by exact equality with the position reported for the
                                    // characteristic point, so a loss point at a slightly
                                    // different X is not added.
                                    var xx = tendonResult.ShortTermLosses.FirstOrDefault(x => x.PositionX == pos);
                                    if (xx != null)
                                    {
                                        newList.Add(ITendonPointExtensions.Create(xx));
                                    }
                                }
                            }

                            if (tendon is IPretensionedTendon)
                            {
                                var tendonWay = tendon.TendonGeoemtry.Wayline;
                                foreach (var polyline in tendonWay)
                                {
                                    // Skips the start of the first segment of each polyline, so
                                    // only vertices where one segment meets the next are added.
                                    bool first = true;
                                    foreach (var segment in polyline.Segments)
                                    {
                                        if (first)
                                        {
                                            first = false;
                                        }
                                        else
                                        {
                                            newList.Add(new TendonPoint3D { Point = segment.StartPoint });
                                        }
                                    }
                                }
                            }

                            // The last loss point closes the list, so each list holds at least the
                            // first and last loss points, which may be the same point.
                            newList.Add(ITendonPointExtensions.Create(tendonResult.ShortTermLosses.Last()));
                            tempResult.Add(tendon, newList);
                        }
                    }
                }

                foreach (var element in member.Elements)
                {
                    var ptsFromElements = new List<double>();
                    var allPointsAdded = false;
                    // Needed to turn the relative projection parameter into a distance for the
                    // tolerance checks.
                    var length = GeomOperation.GetLength(element.Segment);

                    if (tempResult != null)
                    {
                        foreach (var tendonWithPoint in tempResult.Values)
                        {
                            foreach (var tendonPoint in tendonWithPoint)
                            {
                                double elemParam = -1;
                                // The return value is ignored; elemParam is relative to the
                                // element, so scaling by length gives the distance from its start.
                                element.Segment.TryProjectOnConstructionLine(tendonPoint.Position(), out elemParam);
                                var globalParam = elemParam * length;
                                // Keeps points within 0.0001 of the element span; with length 10,
                                // a parameter of -0.000005 gives -0.00005 and is kept, while 1.01
                                // gives 10.1 and is dropped.
                                if (globalParam.IsGreaterOrEqual(0, 0.0001))
                                {
                                    if (globalParam.IsLessOrEqual(length, 0.0001))
                                    {
                                        ptsFromElements.Add(elemParam);
                                        allPointsAdded = true;
                                    }
                                }
                            }
                        }

                        if (allPointsAdded)
                        {
                            ptsFromElements.Sort((x, y) => x.CompareTo(y));
                            var count = ptsFromElements.Count;
                            // Walks downwards so RemoveAt never shifts an index still to be
                            // visited. Pairs closer than 0.01 in distance are merged. With length
                            // 10 and params 0, 0.0005, 0.5, 1, at i = 1 the distances 0.005 and 0
                            // match, the upper one is near zero, so index 1 is removed, leaving 0,
                            // 0.5, 1.
                            for (int i = count - 1; i > 0; i--)
                            {
                                if ((ptsFromElements[i] * length).IsEqual((ptsFromElements[i - 1] * length), 0.01))
                                {
                                    // Prefers keeping the lower value when both sit at the element
                                    // start, unless the upper one is the last entry.
                                    if ((ptsFromElements[i] * length).IsZero(0.01) && (i != (count - 1)))
                                    {
                                        ptsFromElements.RemoveAt(i);
                                    }
                                    else if ((ptsFromElements[i - 1] * length).IsZero(0.01) && (i != 0))
                                    {
                                        ptsFromElements.RemoveAt(i - 1);
                                    }
                                    else if ((ptsFromElements[i] * length).IsEqual((ptsFromElements[i - 1] * length), 0.01))
                                    {
                                        ptsFromElements.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When no tendon point lands on the element, its two ends are used so
                            // the element still gets an entry.
                            ptsFromElements.Add(0);
                            ptsFromElements.Add(1);
                            allPointsAdded = true;
                        }
                    }

                    if (allPointsAdded)
                    {
                        pointsFromTendons.Add(element, ptsFromElements);
                    }
                }
            }
            return pointsFromTendons;
        }

        public static void TransformPrestressForces(IStructuralModel structuralModel,
            IDictionary<ILoadCase, IList<Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>>> loadImpulsesMap,
            IList<ITendon> tendons, IList<IMember1D> members,
            IDictionary<ITendon, ITendonResult> tendonResultMap)
        {
            // Segmentation uses the tendon points alone and returns the impulse map for the
            // prestress step.
            var pointsFromTendons = GetPointsForMeshFromTendons(tendons, members, tendonResultMap);
            var newImpulsesMap = structuralModel.ApplyMembSegmentationWithDivisionNoRefs_Model(pointsFromTendons);
            structuralModel.ApplyPrestressWithShifting_Model(loadImpulsesMap, newImpulsesMap);
        }

        public static void TransformPrestressForcesToMesh(IStructuralModel structuralModel,
            IDictionary<ILoadCase, IList<Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>>> loadImpulsesMap,
            IList<ITendon> tendons, IList<IMember1D> members,
            IDictionary<ITendon, ITendonResult> tendonResultMap, 
            IDictionary<IMember1D, IList<IPoint3D>> mesh)
        {
            var pointsFromTendons = GetPointsForMeshFromTendons(tendons, members, tendonResultMap);
            // Segmentation combines the tendon points with the caller's per-member mesh points.
            var newImpulsesMap = structuralModel.ApplyMembSegmentationToDesiredMesh_Model(pointsFromTendons, mesh);
            structuralModel.ApplyPrestressWithShifting_Model(loadImpulsesMap, newImpulsesMap);
        }

        public static void TransformPrestressForcesToDivision(IStructuralModel structuralModel,
           IDictionary<ILoadCase, IList<Tuple<IList<ILoadInPoint>, IList<ILoadOnLine>>>> loadImpulsesMap,
           IList<ITendon> tendons, IList<IMember1D> members,
           IDictionary<ITendon, ITendonResult> tendonResultMap,
           IDictionary<IMember1D, IList<double>> division)
        {
            var pointsFromTendons = GetPointsForMeshFromTendons(tendons, members, tendonResultMap);
            // Segmentation combines the tendon points with the caller's per-member division
            // values.
            var newImpulsesMap = structuralModel.ApplyMembSegmentationToDesiredDivision_Model(pointsFromTendons, division);
            structuralModel.ApplyPrestressWithShifting_Model(loadImpulsesMap, newImpulsesMap);
        }
    }
}
