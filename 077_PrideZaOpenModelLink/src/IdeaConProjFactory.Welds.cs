/*
 * Turns weld candidates into general weld operation commands and adds them to the connection data.
 * It also decides how a described weld lies along a candidate's plate edge. CreateWeld handles a
 * candidate paired with a weld descriptor, and CreateSugestedWeld handles a candidate on its own.
 * Both build edge and surface paths and skip any edge/surface combination already recorded in
 * conDescriptor.WeldPartsSet. Each added weld takes the shared OperationId as its id and key, then
 * advances it. IsWeldInRegion uses IsPointInSegment and GetSegment3D to classify weld endpoints
 * and midpoint against the edge segment. CleanItemFromList removes consumed candidate/descriptor
 * pairs from the working list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using GALVENO;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;

namespace PrideZa.OpenModelLink
{
    internal partial class IdeaConProjFactory : IDisposable
    {
        /// <summary>
        /// Returns weldId unchanged when the edge/surface key is already in WeldPartsSet, otherwise
        /// adds one command and returns weldId + 1; the caller should feed the result into the next
        /// call so generated names stay consecutive.
        /// </summary>
        private int CreateWeld(int weldId, MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor,
            ConnectionDescriptor conDescriptor, ConnData connectionData,
            IConnectionEditorContextProvider contextProvider)
        {
            IConnectionEditorContext actualContext = contextProvider.ActualContext;
            GeneralWeldLibCmd libCmd = new GeneralWeldLibCmd(contextProvider);

            GeneralWeldData data = new GeneralWeldData();
            WeldTypeCode weldType = WeldTypeCode.LiveWeld;
            // The descriptor's weld type is mapped by enum name, so a name with no matching
            // WeldTypeCode member makes Enum.Parse throw ArgumentException.
            weldType = (WeldTypeCode)Enum.Parse(typeof(WeldTypeCode), weldDescriptor.Weld.WeldType.ToString());
            data.Weld = new WeldData { Size = weldDescriptor.Weld.Thickness, WeldType = weldType };
            data.WeldedEdgeInx = weldCandidate.EdgeIndex;

            if (weldCandidate.EdgePlate.Assembly is ConnectedBeam edgeBeam)
            {
                // Tubes, and hollow sections flagged on the candidate, are welded to the whole
                // member: the plate edge path is cleared and only the member path is set.
                if (edgeBeam.IsTube() ||
                    (edgeBeam.IsHollowSection() &&
                     weldCandidate.IsHollow_OrUncoiledSection)) // hollow section or uncoiled section
                {
                    data.WeldedPlateEdgePath = null;
                    data.WeldedMemberEdgePath = $"BeamByOperationId({edgeBeam.OperationId})";
                    // A live weld on such a member is turned into a group weld; other weld types
                    // are kept.
                    if (data.Weld.WeldType == WeldTypeCode.LiveWeld)
                    {
                        data.Weld.WeldType = WeldTypeCode.GroupWeld;
                    }
                }
                else
                {
                    data.WeldedPlateEdgePath =
                        $"BeamByOperationId({edgeBeam.OperationId}).GetPlate({weldCandidate.EdgePlate.Id})";
                    data.WeldedMemberEdgePath = $"BeamByOperationId({edgeBeam.OperationId})";
                }
            }
            else
            {
                // For a part that is not a beam only the plate path is set; WeldedMemberEdgePath
                // stays at its default.
                data.WeldedPlateEdgePath = $"PartByOperationId({weldCandidate.EdgePlate.OperationId})";
            }

            if (weldCandidate.SurfacePlate.Assembly is ConnectedBeam surfBeam)
            {
                // If the surface plate's id is not among its assembly's plates, the loop below
                // uses a plate of the same PartType instead. With no break, the last match wins,
                // and with no match the surface plate path stays unset.
                if (weldCandidate.SurfacePlate.Assembly.Plates.ContainsKey(weldCandidate.SurfacePlate.Id))
                {
                    data.WeldedPlateSurfacePath =
                        $"BeamByOperationId({surfBeam.OperationId}).GetPlate({weldCandidate.SurfacePlate.Id})";
                }
                else
                {
                    foreach (var plt in weldCandidate.SurfacePlate.Assembly.Plates.Values)
                    {
                        if (plt.PartType == weldCandidate.SurfacePlate.PartType)
                        {
                            data.WeldedPlateSurfacePath =
                                $"BeamByOperationId({surfBeam.OperationId}).GetPlate({plt.Id})";
                        }
                    }
                }

                data.WeldedMemberSurfacePath = $"BeamByOperationId({surfBeam.OperationId})";
            }
            else
            {
                data.WeldedPlateSurfacePath = $"PartByOperationId({weldCandidate.SurfacePlate.OperationId})";
            }

            // Only a positive SurfaceIndex selects a specific surface; zero or a negative value
            // keeps the default placement.
            if (weldCandidate.SurfaceIndex > 0)
            {
                data.WeldPlacement = GeneralWeldPlacement.ChoiceSurface;
                data.SurfaceEdgeInx = weldCandidate.SurfaceIndex;
            }

            // Duplicate key, e.g. "PartByOperationId(5)E2-BeamByOperationId(1).GetPlate(3)". Weld
            // size, type and surface index are not part of it, so candidates differing only in
            // those count as the same weld.
            string pk = $"{data.WeldedPlateEdgePath}E{data.WeldedEdgeInx}-{data.WeldedPlateSurfacePath}";

            if (conDescriptor.WeldPartsSet.Contains(pk))
                return weldId;

            conDescriptor.WeldPartsSet.Add(pk);

            // The library item starts from default data and is then filled from the assembled weld
            // data in the current editor context.
            var libItem = libCmd.GetDefaultLibData();
            libCmd.FromCM(libItem, data, actualContext);

            OpCommandData opCmd = OpCommandData.Default;
            opCmd.Data = libItem;
            opCmd.CommandId = ConnectionCmdTypes.GeneralWeldCommandGuid;
            opCmd.Id = OperationId;
            // Blank or whitespace-only descriptor names fall back to "Weld N", where N is the
            // incoming weldId.
            if (string.IsNullOrWhiteSpace(weldDescriptor.Weld.Name))
            {
                opCmd.Name = $"Weld {weldId}";
            }
            else
            {
                opCmd.Name = weldDescriptor.Weld.Name;
            }

            ideaLogger.LogDebug($"Added {opCmd.Name}");
            // OperationId is the command's id and its key in OpCommands, and is advanced only
            // after a command is actually added.
            connectionData.OpCommands.Add(OperationId, opCmd);
            OperationId++;
            return weldId += 1;
        }

        /// <summary>
        /// Like CreateWeld, but size and type come from the candidate itself. Beam plates always
        /// get plate-plus-member paths with no tube or hollow handling, the surface plate id is
        /// used without the fallback lookup, and names follow "Recommended weld N".
        /// </summary>
        private int CreateSugestedWeld(int weldId, MissingWeldInfo weldCandidate,
            ConnectionDescriptor conDescriptor, ConnData connectionData,
            IConnectionEditorContextProvider contextProvider)
        {
            IConnectionEditorContext actualContext = contextProvider.ActualContext;
            GeneralWeldLibCmd libCmd = new GeneralWeldLibCmd(contextProvider);

            GeneralWeldData data = new GeneralWeldData();
            data.Weld = new WeldData { Size = weldCandidate.WeldSize, WeldType = weldCandidate.WeldTypeCode };
            data.WeldedEdgeInx = weldCandidate.EdgeIndex;
            if (weldCandidate.EdgePlate.Assembly is ConnectedBeam edgeBeam)
            {
                data.WeldedPlateEdgePath =
                    $"BeamByOperationId({edgeBeam.OperationId}).GetPlate({weldCandidate.EdgePlate.Id})";
                data.WeldedMemberEdgePath = $"BeamByOperationId({edgeBeam.OperationId})";
            }
            else
            {
                data.WeldedPlateEdgePath = $"PartByOperationId({weldCandidate.EdgePlate.OperationId})";
            }

            if (weldCandidate.SurfacePlate.Assembly is ConnectedBeam surfBeam)
            {
                data.WeldedPlateSurfacePath =
                    $"BeamByOperationId({surfBeam.OperationId}).GetPlate({weldCandidate.SurfacePlate.Id})";
                data.WeldedMemberSurfacePath = $"BeamByOperationId({surfBeam.OperationId})";
            }
            else
            {
                data.WeldedPlateSurfacePath = $"PartByOperationId({weldCandidate.SurfacePlate.OperationId})";
            }

            if (weldCandidate.SurfaceIndex > 0)
            {
                data.WeldPlacement = GeneralWeldPlacement.ChoiceSurface;
                data.SurfaceEdgeInx = weldCandidate.SurfaceIndex;
            }

            string pk = $"{data.WeldedPlateEdgePath}E{data.WeldedEdgeInx}-{data.WeldedPlateSurfacePath}";

            if (conDescriptor.WeldPartsSet.Contains(pk))
                return weldId;

            conDescriptor.WeldPartsSet.Add(pk);

            var libItem = libCmd.GetDefaultLibData();
            libCmd.FromCM(libItem, data, actualContext);

            OpCommandData opCmd = OpCommandData.Default;
            opCmd.Data = libItem;
            opCmd.CommandId = ConnectionCmdTypes.GeneralWeldCommandGuid;
            opCmd.Id = OperationId;
            opCmd.Name = $"Recommended weld {weldId}";

            ideaLogger.LogDebug($"Added {opCmd.Name}");
            connectionData.OpCommands.Add(OperationId, opCmd);
            OperationId++;
            return weldId += 1; // RETURN NEW WELD ID
        }

        /// <summary>
        /// Treats a positive index as 1-based and 0 as the first segment, so 0 and 1 both return
        /// the outline's first segment. Indices past the outline continue into the first opening
        /// only. Example: with 4 outline segments, index 6 becomes 5, then 5 - 4 = 1, which is the
        /// opening's second segment.
        /// </summary>
        private static ISegment3D GetSegment3D(IRegion3D region3D, int index)
        {
            if (index > 0)
            {
                index--;
            }

            if (region3D.Outline.Segments.Count() > index)
            {
                return region3D.Outline.Segments.ElementAt(index);
            }

            // An index beyond the first opening's segments makes ElementAt throw
            // ArgumentOutOfRangeException; null is returned only when the index is past the
            // outline and there are no openings.
            if (region3D.Openings.Count() > 0)
            {
                index = index - region3D.Outline.Segments.Count();
                return region3D.Openings.First().Segments.ElementAt(index);
            }

            return null;
        }

        /// <summary>
        /// Classifies how a descriptor weld lies on the candidate's edge by testing its two ends
        /// and midpoint. Its length is compared with the edge segment's length, using the edge
        /// plate thickness as the tolerance.
        /// </summary>
        private WeldInRegion IsWeldInRegion(MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor,
            Point3D connectionPoint)
        {
            Point3D s1 = new Point3D(weldDescriptor.Weld.Start.X, weldDescriptor.Weld.Start.Y,
                weldDescriptor.Weld.Start.Z);
            // Weld ends are shifted by connectionPoint so they are tested relative to the
            // connection rather than in global coordinates.
            s1 = (Point3D)(s1 - connectionPoint);
            bool bs1 = IsPointInSegment(weldCandidate, weldDescriptor, s1);

            Point3D s2 = new Point3D(weldDescriptor.Weld.End.X, weldDescriptor.Weld.End.Y, weldDescriptor.Weld.End.Z);
            s2 = (Point3D)(s2 - connectionPoint);
            bool bs2 = IsPointInSegment(weldCandidate, weldDescriptor, s2);

            Point3D mp = GeomOperation.GetMidPoint(ref s1, ref s2);
            bool bMp = IsPointInSegment(weldCandidate, weldDescriptor, mp);


            double distance = GeomOperation.Distance(GeomOperation.ToIndoPoint3D(s1), GeomOperation.ToIndoPoint3D(s2));
            ISegment3D segment = GetSegment3D(weldCandidate.EdgePlate.Geometry, weldCandidate.EdgeIndex);
            // A candidate edge index that resolves to no segment is logged and treated as outside.
            if (segment == null)
            {
                IdeaDiagnostics.GetLogger("openModelLink.IdeaConProjFactory").LogError(
                    "WeldCandidate pointing out of Edge Plate geometry outline array.");
                return WeldInRegion.Outside;
            }

            double segmentDistance = GeomOperation.Distance(segment.StartPoint, segment.EndPoint);
            // Example: a 200 long segment from x=0 to x=200 with a weld from 50 to 150 has no
            // length fit. Its midpoint at 100 is 100 from both segment ends, so the result is
            // AllEndsInLenNotFitWeldOnMiddle.
            if (bs1 && bs2) // Both weld ends are in region
            {
                if (distance.IsEqual(segmentDistance, weldCandidate.EdgePlate.Thickness))
                    return WeldInRegion.AllEndsInLenFit; // all ends are in edge lenght, and fits into length
                double mpDist1 = GeomOperation.Distance(segment.StartPoint, GeomOperation.ToIndoPoint3D(mp));
                double mpDist2 = GeomOperation.Distance(segment.EndPoint, GeomOperation.ToIndoPoint3D(mp));
                // A midpoint lying on a segment endpoint, within 1e-9, is taken as a weld set to
                // one side.
                if (mpDist1.IsZero(1e-9) || mpDist2.IsZero(1e-9))
                    return WeldInRegion.AllEndsInLenNotFitWeldOnSide;
                if (mpDist1.IsEqual(mpDist2, weldCandidate.EdgePlate.Thickness))
                    return WeldInRegion.AllEndsInLenNotFitWeldOnMiddle;

                return WeldInRegion.AllEndsInLenNotFit;
            }

            if (bs1 || bs2) // Just one end are in region
            {
                if (distance.IsEqual(segmentDistance, weldCandidate.EdgePlate.Thickness))
                {
                    if (bMp)
                    {
                        return WeldInRegion.OneOfEndsAndMidInLenFit;
                    }
                    else
                    {
                        return WeldInRegion.OneOfEndsInLenFit;
                    }
                }
                else
                {
                    if (bMp)
                    {
                        return WeldInRegion.OneOfEndsAndMidInLenNotFit;
                    }
                    else
                    {
                        return WeldInRegion.OneOfEndsInLenNotFit;
                    }
                }
            }

            // Neither end lies on the edge, but the midpoint does.
            if (bMp)
            {
                if (distance.IsEqual(segmentDistance, weldCandidate.EdgePlate.Thickness))
                    return WeldInRegion.MidInLenFit;

                return WeldInRegion.MidInLenNotFit;
            }

            return WeldInRegion.Outside;
        }

        /// <summary>
        /// An EdgeIndex of 0 tests the point against the whole outline with a tolerance of four
        /// weld thicknesses. Any other index tests it against that one segment with tolerances of
        /// four times and half the weld thickness.
        /// </summary>
        private static bool IsPointInSegment(MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor,
            Point3D weldPoint1)
        {
            double param = 0;
            if (weldCandidate.EdgeIndex == 0)
            {
                var res = GeomOperation.IsPointOn(weldCandidate.EdgePlate.Geometry.Outline,
                    GeomOperation.ToIndoPoint3D(weldPoint1), weldDescriptor.Weld.Thickness * 4,
                    weldDescriptor.Weld.Thickness * 4, true);

                // Both a point inside the outline and a point on its edge count as a hit.
                if (res == IntersectionResults.Position ||
                    res == IntersectionResults.PositionOnEdge)
                {
                    return true;
                }
            }
            else
            {
                ISegment3D segment = GetSegment3D(weldCandidate.EdgePlate.Geometry, weldCandidate.EdgeIndex);
                if (segment != null)
                {
                    // The segment parameter written to param is not used; only the boolean result
                    // is returned.
                    return GeomOperation.IsPointOnSegment(segment, GeomOperation.ToIndoPoint3D(weldPoint1), ref param,
                        weldDescriptor.Weld.Thickness * 4,
                        weldDescriptor.Weld.Thickness / 2, true);
                }
                else
                {
                    IdeaDiagnostics.GetLogger("openModelLink.IdeaConProjFactory").LogError(
                        "WeldCandidate pointing out of Edge Plate geometry outline array.");
                }
            }

            return false;
        }

        /// <summary>
        /// Removes every pair that shares either the candidate or the descriptor, so neither can be
        /// matched again.
        /// </summary>
        private void CleanItemFromList(List<Tuple<MissingWeldInfo, WeldDescriptor>> potencionalWelds,
            MissingWeldInfo weldCandidate, WeldDescriptor weldDescriptor)
        {
            var list = new List<Tuple<MissingWeldInfo, WeldDescriptor>>();
            foreach (var item in potencionalWelds)
            {
                // The casts to object force reference comparison, so only these exact instances
                // match, whatever equality the types define.
                if ((object)item.Item1 == weldCandidate || (object)item.Item2 == weldDescriptor)
                {
                    list.Add(item);
                }
            }

            // Matches are collected first and removed afterwards because removing from a List
            // during its own foreach throws InvalidOperationException.
            list.ForEach(x => potencionalWelds.Remove(x));
        }
    }
}
