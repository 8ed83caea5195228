/*
 * Turns the weld descriptors of one connection into general-weld operation commands in three
 * passes. The first pass walks the plate pairs the connection model reports as missing a weld and
 * pairs each with a descriptor naming the same two objects. A pair whose IsWeldInRegion result is
 * conclusive is welded at once; the rest are parked as candidates. The second pass drains those
 * candidates group by group, taking the pair GetBestWeldCaseForGroup ranks highest. The third pass
 * builds commands for descriptors still left by finding the welded edge and surface at the weld
 * midpoint, with the weld number, the OperationId counter, WeldDescriptors and WeldPartsSet shared
 * across passes.
 */
using GALVENO;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.OpenModelLink
{
    internal partial class IdeaConProjFactory : IDisposable
    {
        /// <summary>
        /// Consumed descriptors are removed from conDescriptor.WeldDescriptors, so the caller's
        /// descriptor list is changed by this call; every created weld ends up as an entry in
        /// connectionData.OpCommands.
        /// </summary>
        private void AddWelds(ConnectionDescriptor conDescriptor, ConnData connectionData, IConnectionModel connectionModel, IConnectionEditorContextProvider contextProvider)
        {
            IConnectionEditorContext actualContext = contextProvider.ActualContext;
            // Running weld number; CreateWeld and CreateSugestedWeld take it and return the next
            // value, and the third pass uses it to name welds that carry no name of their own.
            int num = 1;
            Point3D conPoint1 = conDescriptor.GetConnectionPoint();
            // Pairs already turned into welds; a later descriptor identical to one of these can
            // reuse that pair's region result for another missing weld.
            List<Tuple<MissingWeldInfo, WeldDescriptor>> okWeldsList = new List<Tuple<MissingWeldInfo, WeldDescriptor>>();
            // Pairs whose region check was not conclusive enough to weld right away; they are
            // settled in the loop after the first pass.
            List<Tuple<MissingWeldInfo, WeldDescriptor>> potencionalPairList = new List<Tuple<MissingWeldInfo, WeldDescriptor>>();
            // Both tolerances passed to the model are 0.009; the returned sequence is enumerated
            // once.
            IEnumerable<MissingWeldInfo> connectedPlatesWithMissingWelds = connectionModel.GetConnectedPlatesWithMissingWelds(0.009000000000000001, 0.009000000000000001);
            foreach (MissingWeldInfo missingweld in connectedPlatesWithMissingWelds)
            {
                // Pairs touching a ColumnCross beam on either side, or whose edge plate has part
                // type IBT, are skipped entirely: they are neither matched to a descriptor nor
                // given a suggested weld.
                if (!(missingweld.EdgePlate.Assembly is ConnectedBeam { BeamType: BeamType.ColumnCross }) && !(missingweld.SurfacePlate.Assembly is ConnectedBeam { BeamType: BeamType.ColumnCross }) && missingweld.EdgePlate.PartType != PartType.IBT)
                {
                    bool weldFound = false;
                    // Every removal from WeldDescriptors inside this loop is followed directly by
                    // break, so enumeration never continues over the changed list.
                    foreach (WeldDescriptor weldDescriptor in conDescriptor.WeldDescriptors)
                    {
                        // Eight cases cover every Beam/Plate combination of the descriptor's two
                        // objects in both orientations: a Beam side matches through the operation
                        // id of the plate's ConnectedBeam assembly, a Plate side through the
                        // plate's own operation id. The first four cases treat the edge plate as
                        // the first object, the last four treat the surface plate as the first
                        // object.
                        if (
                            (weldDescriptor.FirstObjType == AsObjectType.Beam && missingweld.EdgePlate.Assembly is ConnectedBeam { OperationId: var operationId } && operationId == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Beam && missingweld.SurfacePlate.Assembly is ConnectedBeam { OperationId: var operationId2 } && operationId2 == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Beam && missingweld.EdgePlate.Assembly is ConnectedBeam { OperationId: var operationId3 } && operationId3 == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Plate && missingweld.SurfacePlate.OperationId == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Plate && missingweld.EdgePlate.OperationId == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Beam && missingweld.SurfacePlate.Assembly is ConnectedBeam { OperationId: var operationId4 } && operationId4 == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Plate && missingweld.EdgePlate.OperationId == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Plate && missingweld.SurfacePlate.OperationId == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Beam && missingweld.SurfacePlate.Assembly is ConnectedBeam { OperationId: var operationId5 } && operationId5 == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Beam && missingweld.EdgePlate.Assembly is ConnectedBeam { OperationId: var operationId6 } && operationId6 == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Beam && missingweld.SurfacePlate.Assembly is ConnectedBeam { OperationId: var operationId7 } && operationId7 == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Plate && missingweld.EdgePlate.OperationId == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Plate && missingweld.SurfacePlate.OperationId == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Beam && missingweld.EdgePlate.Assembly is ConnectedBeam { OperationId: var operationId8 } && operationId8 == weldDescriptor.SecondObjOperationId)
                            || (weldDescriptor.FirstObjType == AsObjectType.Plate && missingweld.SurfacePlate.OperationId == weldDescriptor.FirstObjOperationId && weldDescriptor.SecondObjType == AsObjectType.Plate && missingweld.EdgePlate.OperationId == weldDescriptor.SecondObjOperationId)
                        )
                        {
                            // Classifies how the descriptor's weld lies on this plate pair
                            // relative to the connection point; the result decides whether to weld
                            // now, park the pair, or test further.
                            WeldInRegion weldInRegion = IsWeldInRegion(missingweld, weldDescriptor, conPoint1);
                            // A full fit, or a non-fit with the weld in the middle, is accepted at
                            // once and ends the search for this missing weld.
                            if (weldInRegion == WeldInRegion.AllEndsInLenFit || weldInRegion == WeldInRegion.AllEndsInLenNotFitWeldOnMiddle)
                            {
                                num = CreateWeld(num, missingweld, weldDescriptor, conDescriptor, connectionData, contextProvider);
                                weldFound = true;
                                okWeldsList.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(missingweld, weldDescriptor));
                                conDescriptor.WeldDescriptors.Remove(weldDescriptor);
                                CleanItemFromList(potencionalPairList, missingweld, weldDescriptor);
                                break;
                            }
                            // Non-fit results are only candidates; continue lets the remaining
                            // descriptors still try to match this same missing weld.
                            if (weldInRegion == WeldInRegion.AllEndsInLenNotFit || weldInRegion == WeldInRegion.AllEndsInLenNotFitWeldOnSide)
                            {
                                potencionalPairList.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(missingweld, weldDescriptor));
                                continue;
                            }

                            // For other results, an already-welded pair with identical first and
                            // second AsId and operation ids vouches for this descriptor, but only
                            // if that pair's descriptor fully fits the current missing weld.
                            foreach (Tuple<MissingWeldInfo, WeldDescriptor> potencionalPair in okWeldsList)
                            {
                                if (potencionalPair.Item2.FirstObjAsId == weldDescriptor.FirstObjAsId && potencionalPair.Item2.FirstObjOperationId == weldDescriptor.FirstObjOperationId && potencionalPair.Item2.SecondObjAsId == weldDescriptor.SecondObjAsId && potencionalPair.Item2.SecondObjOperationId == weldDescriptor.SecondObjOperationId && IsWeldInRegion(missingweld, potencionalPair.Item2, conPoint1) == WeldInRegion.AllEndsInLenFit)
                                {
                                    num = CreateWeld(num, missingweld, weldDescriptor, conDescriptor, connectionData, contextProvider);
                                    weldFound = true;
                                    break;
                                }
                            }

                            // Same commit steps as the immediate acceptance above: record, consume
                            // the descriptor, tidy the candidates and stop scanning descriptors.
                            if (weldFound)
                            {
                                okWeldsList.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(missingweld, weldDescriptor));
                                conDescriptor.WeldDescriptors.Remove(weldDescriptor);
                                CleanItemFromList(potencionalPairList, missingweld, weldDescriptor);
                                break;
                            }

                            // Last acceptance rule: one end plus the midpoint fitting is enough to
                            // weld now; any other result parks the pair and the descriptor scan
                            // goes on.
                            if (IsWeldInRegion(missingweld, weldDescriptor, conPoint1) == WeldInRegion.OneOfEndsAndMidInLenFit)
                            {
                                num = CreateWeld(num, missingweld, weldDescriptor, conDescriptor, connectionData, contextProvider);
                                weldFound = true;
                                okWeldsList.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(missingweld, weldDescriptor));
                                conDescriptor.WeldDescriptors.Remove(weldDescriptor);
                                CleanItemFromList(potencionalPairList, missingweld, weldDescriptor);
                                break;
                            }
                            else
                            {
                                potencionalPairList.Add(new Tuple<MissingWeldInfo, WeldDescriptor>(missingweld, weldDescriptor));
                            }
                        }
                    }

                    // With no accepted match, a suggested weld is created only when the descriptor
                    // asks for recommended welds; the candidate list is first cleaned for this
                    // missing weld with no descriptor given.
                    if (!weldFound && conDescriptor.ImportRecommendedWelds)
                    {
                        CleanItemFromList(potencionalPairList, missingweld, null);
                        num = CreateSugestedWeld(num, missingweld, conDescriptor, connectionData, contextProvider);
                    }
                }
            }

            // Each round creates one weld, so the loop ends only because CleanItemFromList shrinks
            // potencionalPairList by at least the chosen pair every round.
            while (potencionalPairList.Count > 0)
            {
                Tuple<MissingWeldInfo, WeldDescriptor> potencionalPair2 = potencionalPairList[0];
                // Groups are rebuilt every round because the candidate list shrinks; the key is
                // the plain concatenation of the two AsIds, e.g. "12" and "7" give "127".
                Dictionary<string, List<Tuple<MissingWeldInfo, WeldDescriptor>>> weldGroups = new Dictionary<string, List<Tuple<MissingWeldInfo, WeldDescriptor>>>();
                foreach (Tuple<MissingWeldInfo, WeldDescriptor> item in potencionalPairList)
                {
                    if (!weldGroups.ContainsKey(item.Item2.FirstObjAsId + item.Item2.SecondObjAsId))
                    {
                        weldGroups.Add(item.Item2.FirstObjAsId + item.Item2.SecondObjAsId, new List<Tuple<MissingWeldInfo, WeldDescriptor>>());
                    }

                    weldGroups[item.Item2.FirstObjAsId + item.Item2.SecondObjAsId].Add(item);
                }

                // Only the first group is resolved per round; the index-0 pair passed in is
                // overwritten inside GetBestWeldCaseForGroup.
                potencionalPair2 = GetBestWeldCaseForGroup(conPoint1, potencionalPair2, weldGroups.First());
                num = CreateWeld(num, potencionalPair2.Item1, potencionalPair2.Item2, conDescriptor, connectionData, contextProvider);
                conDescriptor.WeldDescriptors.Remove(potencionalPair2.Item2);
                CleanItemFromList(potencionalPairList, potencionalPair2.Item1, potencionalPair2.Item2);
            }

            // Third pass: descriptors not consumed above are placed directly from their own start
            // and end points; this loop only reads WeldDescriptors.
            foreach (WeldDescriptor wds in conDescriptor.WeldDescriptors)
            {
                // Descriptors flagged as welds by multi-contour notch get no command from this
                // pass.
                if (wds.WeldByMultiContourNotch)
                {
                    continue;
                }

                Point3D cp = conDescriptor.GetConnectionPoint();
                Point3D startPnt = new Point3D(wds.Weld.Start.X, wds.Weld.Start.Y, wds.Weld.Start.Z);
                Point3D endPnt = new Point3D(wds.Weld.End.X, wds.Weld.End.Y, wds.Weld.End.Z);
                // Example: start (0,0,0) and end (2,4,6) give midpoint (1,2,3); with connection
                // point (1,0,0) the shift below makes it (0,2,3), the coordinates used for all
                // later lookups.
                Point3D midPnt = GeomOperation.GetMidPoint(ref startPnt, ref endPnt);
                WeldTypeCode weldTypeCode = WeldTypeCode.FilletFree;
                // The FilletFree default is always overwritten; the weld type is mapped by enum
                // name, and Enum.Parse throws ArgumentException if that name is not a WeldTypeCode
                // member.
                weldTypeCode = (WeldTypeCode)Enum.Parse(typeof(WeldTypeCode), wds.Weld.WeldType.ToString());
                midPnt -= (Vector3D)cp;
                List<WeldedEdgeDescriptor> weldedList = new List<WeldedEdgeDescriptor>();
                WeldedEdgeDescriptor weldedEdgeDescriptor = null;
                int firstObjOperationId = wds.FirstObjOperationId;
                AsObjectType firstObjType = wds.FirstObjType;
                int secondObjOperationId = wds.SecondObjOperationId;
                AsObjectType secondObjType = wds.SecondObjType;
                // A zero operation id on either side leaves nothing to look up, so the descriptor
                // is skipped.
                if (firstObjOperationId == 0 || secondObjOperationId == 0)
                {
                    continue;
                }

                // Edges at the midpoint are sought on the first object; if none, on the second,
                // and the roles are swapped so that "first" always names the object whose edges
                // were found.
                if (!GetConnectedPlates(connectionModel, midPnt, firstObjOperationId, firstObjType, selectOnlyIfOnSurface: false, weldedList))
                {
                    if (!GetConnectedPlates(connectionModel, midPnt, secondObjOperationId, secondObjType, selectOnlyIfOnSurface: false, weldedList))
                    {
                        continue;
                    }

                    firstObjOperationId = secondObjOperationId;
                    firstObjType = secondObjType;
                    secondObjOperationId = wds.FirstObjOperationId;
                    secondObjType = wds.FirstObjType;
                }
                else
                {
                    // When the first object's edges were found but the second is a beam with a
                    // polyline or tapered cross-section, the second beam's edges are preferred;
                    // each retry starts from a new list so results from different objects never
                    // mix.
                    IConnectedBeam cb = connectionModel.BeamByOperationId(secondObjOperationId);
                    if (cb is { CrossSection: { CrossSectionType: GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Polyline or GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Tapered } })
                    {
                        weldedList = new List<WeldedEdgeDescriptor>();
                        if (GetConnectedPlates(connectionModel, midPnt, secondObjOperationId, secondObjType, selectOnlyIfOnSurface: false, weldedList))
                        {
                            firstObjOperationId = secondObjOperationId;
                            firstObjType = secondObjType;
                            secondObjOperationId = wds.FirstObjOperationId;
                            secondObjType = wds.FirstObjType;
                        }
                        else
                        {
                            weldedList = new List<WeldedEdgeDescriptor>();
                            GetConnectedPlates(connectionModel, midPnt, firstObjOperationId, firstObjType, selectOnlyIfOnSurface: false, weldedList);
                        }
                    }
                }

                // A plate on the surface side is used only if the midpoint lies inside it.
                if (secondObjType == AsObjectType.Plate)
                {
                    IPlate pltSecPart = connectionModel.PartByOperationId(secondObjOperationId) as IPlate;
                    if (!PlateTools.IsPointInsidePlate(midPnt, pltSecPart))
                    {
                        continue;
                    }

                    weldedEdgeDescriptor = new WeldedEdgeDescriptor
                    {
                        Plate = connectionModel.PartByOperationId(secondObjOperationId) as IPlate,
                        EdgeInx = -1,
                        BeamId = 0
                    };
                    // PlateId is derived from the plate's operation id through GetIdentifier with
                    // 1 as second argument; the same derivation is repeated for every plate
                    // descriptor built below.
                    weldedEdgeDescriptor.PlateId = (int)ConnectionModelTools.GetIdentifier((uint)weldedEdgeDescriptor.Plate.OperationId, 1u);
                }
                else
                {
                    // Beam on the surface side: the first welded edge supplies the edge plate, and
                    // the midpoint must lie inside at least one of the beam's plates.
                    IConnectedBeam connectedBeam = connectionModel.BeamByOperationId(secondObjOperationId);
                    WeldedEdgeDescriptor weldedEdgeDescriptor2 = weldedList[0];
                    IPlate pltEdge = weldedEdgeDescriptor2.Plate;
                    bool flag = true;
                    foreach (KeyValuePair<int, IPlate> kv in connectedBeam.Plates)
                    {
                        if (PlateTools.IsPointInsidePlate(midPnt, kv.Value))
                        {
                            flag = false;
                            break;
                        }
                    }

                    if (flag)
                    {
                        continue;
                    }

                    if (pltEdge != null)
                    {
                        bool edgeParsed = true;
                        IPoint3D startPntEdge = null;
                        // The welded edge's start point is read from a line or arc segment; any
                        // other segment type leaves edgeParsed false and no surface plate is
                        // chosen from it.
                        if (pltEdge.Geometry.Outline[weldedEdgeDescriptor2.EdgeInx] is ILineSegment3D edgeLine)
                        {
                            startPntEdge = edgeLine.StartPoint;
                        }
                        else if (pltEdge.Geometry.Outline[weldedEdgeDescriptor2.EdgeInx] is IArcSegment3D edgeArc)
                        {
                            startPntEdge = edgeArc.StartPoint;
                        }
                        else
                        {
                            edgeParsed = false;
                        }

                        if (edgeParsed)
                        {
                            // Picks the beam plate forming the surface, skipping IBT plates and
                            // plates not containing the midpoint. A plate parallel to the edge
                            // plate (|dot| equal to 1 within DotProdPrecision) is taken only if
                            // the midpoint's local Z is within half its thickness; otherwise its
                            // distance becomes MaxValue so it can never win.
                            double minOffset = double.MaxValue;
                            foreach (IPlate item3 in connectedBeam.Plates.Values)
                            {
                                if ((item3.PartType & PartType.IBT) > PartType.NotSet || !PlateTools.IsPointInsidePlate(midPnt, item3))
                                {
                                    continue;
                                }

                                double distance = 0.0;
                                if (Math.Abs(Vector3D.DotProduct(pltEdge.CenterPlane.NormalVector, item3.CenterPlane.NormalVector)).IsEqual(1.0, DotProdPrecision))
                                {
                                    Point3D locCoor = item3.LCS.TransformToLCS(midPnt);
                                    double absZ = Math.Abs(locCoor.Z);
                                    if (absZ.IsLesserOrEqual(0.5 * item3.Thickness, OnSurfacePrecision))
                                    {
                                        distance = absZ;
                                        weldedEdgeDescriptor = GetPltSurfaceDescriptor(connectedBeam, item3);
                                        break;
                                    }

                                    distance = double.MaxValue;
                                }
                                else
                                {
                                    // A non-parallel plate is measured by the distance of the
                                    // edge's start point from its center plane.
                                    distance = Math.Abs(item3.CenterPlane.GetPointDistance(startPntEdge));
                                }

                                // A distance equal to half the thickness means the edge start lies
                                // on that plate's face, e.g. 10 for a 20-thick plate, so it is
                                // taken at once; otherwise the closest plate so far is kept.
                                if (distance.IsEqual(0.5 * item3.Thickness, OnSurfacePrecision))
                                {
                                    minOffset = distance;
                                    weldedEdgeDescriptor = GetPltSurfaceDescriptor(connectedBeam, item3);
                                    break;
                                }

                                if (distance.IsLesser(minOffset))
                                {
                                    minOffset = distance;
                                    weldedEdgeDescriptor = GetPltSurfaceDescriptor(connectedBeam, item3);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without an edge plate the surface is the non-IBT beam plate whose center
                        // plane is nearest the midpoint, with the same early exit when the
                        // midpoint sits on a face.
                        double minOffset2 = double.MaxValue;
                        foreach (IPlate item2 in connectedBeam.Plates.Values)
                        {
                            if ((item2.PartType & PartType.IBT) <= PartType.NotSet)
                            {
                                double currentDistance = Math.Abs(item2.CenterPlane.GetPointDistance(ref midPnt));
                                if (currentDistance.IsEqual(0.5 * item2.Thickness, OnSurfacePrecision))
                                {
                                    minOffset2 = currentDistance;
                                    weldedEdgeDescriptor = GetPltSurfaceDescriptor(connectedBeam, item2);
                                    break;
                                }

                                if (currentDistance.IsLesser(minOffset2))
                                {
                                    minOffset2 = currentDistance;
                                    weldedEdgeDescriptor = GetPltSurfaceDescriptor(connectedBeam, item2);
                                }
                            }
                        }
                    }
                }

                // A command needs both welded edges and a surface; without either the descriptor
                // is dropped.
                if (weldedList.Count <= 0 || weldedEdgeDescriptor == null)
                {
                    continue;
                }

                // One general-weld command is built per welded edge found at the midpoint.
                foreach (WeldedEdgeDescriptor weldedEdge in weldedList)
                {
                    string plateEdgePath = weldedEdge.GetPlateScript();
                    string memberEdgePath = weldedEdge.GetBeamScript();
                    int edgeInx = FindEdge(weldedEdgeDescriptor, weldedEdge);
                    Vector3D vecBelowEdge = default(Vector3D);
                    if (weldedEdge.Plate != null)
                    {
                        // vecBelowEdge keeps the welded edge's direction for the rotated-placement
                        // test further down.
                        ISegment3D sb = GetSegment3D(weldedEdge.Plate.Geometry, edgeInx);
                        vecBelowEdge = sb.GetDirection();
                        StraightLine planeLine = sb.GetStraightLine();
                        // When the welded edge's line meets the surface plate's center plane, the
                        // second object's edge is tried against the first object's plate; if that
                        // edge does not meet the plane, it replaces the edge and the first plate
                        // becomes the surface.
                        if (!weldedEdgeDescriptor.Plate.CenterPlane.GetIntersection(ref planeLine).IsNaN())
                        {
                            List<WeldedEdgeDescriptor> weldedList2 = new List<WeldedEdgeDescriptor>();
                            if (GetConnectedPlates(connectionModel, midPnt, secondObjOperationId, secondObjType, selectOnlyIfOnSurface: false, weldedList2) && weldedList2.Count > 0 && weldedList2[0].Plate != null)
                            {
                                WeldedEdgeDescriptor newWeldedEdgeDescriptor = new WeldedEdgeDescriptor
                                {
                                    Plate = connectionModel.PartByOperationId(firstObjOperationId) as IPlate,
                                    EdgeInx = -1,
                                    BeamId = 0
                                };
                                if (newWeldedEdgeDescriptor is { Plate: { } })
                                {
                                    newWeldedEdgeDescriptor.PlateId = (int)ConnectionModelTools.GetIdentifier((uint)newWeldedEdgeDescriptor.Plate.OperationId, 1u);
                                    int newEinx = FindEdge(newWeldedEdgeDescriptor, weldedList2[0]);
                                    StraightLine newPlateLine = GetSegment3D(weldedList2[0].Plate.Geometry, newEinx).GetStraightLine();
                                    if (weldedEdgeDescriptor.Plate.CenterPlane.GetIntersection(ref newPlateLine).IsNaN())
                                    {
                                        plateEdgePath = weldedList2[0].GetPlateScript();
                                        memberEdgePath = weldedList2[0].GetBeamScript();
                                        edgeInx = newEinx;
                                        weldedEdgeDescriptor = newWeldedEdgeDescriptor;
                                    }
                                }
                            }
                        }
                    }

                    GeneralWeldLibCmd libCmd = new GeneralWeldLibCmd(contextProvider);
                    GeneralWeldData genWeldData = new GeneralWeldData();
                    WeldData item = new WeldData
                    {
                        Size = wds.Weld.Thickness,
                        WeldType = weldTypeCode
                    };
                    genWeldData.Weld = item;
                    genWeldData.WeldedEdgeInx = edgeInx;
                    genWeldData.WeldedPlateEdgePath = plateEdgePath;
                    genWeldData.WeldedMemberEdgePath = memberEdgePath;
                    string bottomPath;
                    if (weldedEdgeDescriptor != null)
                    {
                        // Rotated placement is set only when the midpoint lies on an edge of the
                        // surface plate and the second part's edge runs parallel to the welded
                        // edge within 1e-8.
                        bool IsPntOnPltEdge = IsPointOnPltEdge(weldedEdgeDescriptor.Plate, midPnt, maintainOrder: false, out var _);
                        List<WeldedEdgeDescriptor> weldedEdgesSecPart = new List<WeldedEdgeDescriptor>();
                        if (weldedEdge.Plate != null && IsPntOnPltEdge && GetConnectedPlates(connectionModel, midPnt, secondObjOperationId, secondObjType, selectOnlyIfOnSurface: false, weldedEdgesSecPart) && weldedEdgesSecPart.Count > 0 && weldedEdgesSecPart[0].Plate != null)
                        {
                            WeldedEdgeDescriptor weldedEdgeSec = new WeldedEdgeDescriptor
                            {
                                Plate = connectionModel.PartByOperationId(firstObjOperationId) as IPlate,
                                EdgeInx = -1,
                                BeamId = 0
                            };
                            // Skips only this welded edge; the outer descriptor loop carries on.
                            if (weldedEdgeSec.Plate == null)
                            {
                                continue;
                            }

                            weldedEdgeSec.PlateId = (int)ConnectionModelTools.GetIdentifier((uint)weldedEdgeSec.Plate.OperationId, 1u);
                            int seinx = FindEdge(weldedEdgeSec, weldedEdgesSecPart[0]);
                            // The FindEdge result is used here as one more than the Outline index.
                            if (GeomOperation.IsParallel(weldedEdgesSecPart[0].Plate.Geometry.Outline[seinx - 1].GetDirection(), vecBelowEdge, 1E-08))
                            {
                                genWeldData.WeldPlacement = GeneralWeldPlacement.Rotated;
                                genWeldData.SurfaceEdgeInx = seinx;
                            }
                        }

                        genWeldData.WeldedMemberSurfacePath = weldedEdgeDescriptor.GetBeamScript();
                        genWeldData.WeldedPlateSurfacePath = weldedEdgeDescriptor.GetPlateScript();
                        bottomPath = genWeldData.WeldedPlateSurfacePath;
                    }
                    else
                    {
                        if (secondObjType != AsObjectType.Beam)
                        {
                            continue;
                        }

                        genWeldData.WeldedMemberSurfacePath = $"BeamByOperationId({secondObjOperationId})";
                        genWeldData.WeldedPlateSurfacePath = string.Empty;
                        bottomPath = genWeldData.WeldedMemberSurfacePath;
                    }

                    // Fingerprint of edge path, edge index and bottom path, e.g. "P", 3 and "S"
                    // give "PE3-S"; the set lives on conDescriptor, so a second command for the
                    // same edge and surface is never added.
                    string fingerPrint = $"{genWeldData.WeldedPlateEdgePath}E{edgeInx}-{bottomPath}";
                    if (conDescriptor.WeldPartsSet.Contains(fingerPrint))
                    {
                        continue;
                    }

                    conDescriptor.WeldPartsSet.Add(fingerPrint);
                    // The library command's default data is filled from the general weld data in
                    // the current editor context, then wrapped as a general-weld operation
                    // command.
                    LibItemData itemData = libCmd.GetDefaultLibData();
                    libCmd.FromCM(itemData, genWeldData, actualContext);
                    OpCommandData data = OpCommandData.Default;
                    data.Data = itemData;
                    data.CommandId = ConnectionCmdTypes.GeneralWeldCommandGuid;
                    // OperationId is the shared counter keying OpCommands; it is advanced after
                    // each add so the next command gets a fresh id.
                    data.Id = OperationId;
                    // Blank or whitespace names fall back to the running number, e.g. num 4 gives
                    // "Weld 4".
                    if (string.IsNullOrWhiteSpace(wds.Weld.Name))
                    {
                        data.Name = string.Format("Weld {0}", num);
                    }
                    else
                    {
                        data.Name = wds.Weld.Name;
                    }

                    connectionData.OpCommands.Add(OperationId, data);
                    OperationId++;
                    num++;
                }
            }
        }

        /// <summary>
        /// The incoming pair is ignored and reset to the group's first item, which a one-item group
        /// returns directly. Otherwise rank is AllEndsInLenFit, then
        /// AllEndsInLenNotFitWeldOnMiddle, AllEndsInLenNotFit, AllEndsInLenNotFitWeldOnSide, the
        /// two Mid results, the two OneOfEndsAndMid results, and the two OneOfEnds results. On
        /// equal rank the later item wins; Outside and unlisted results change nothing, so a group
        /// of only those returns the first item.
        /// </summary>
        private Tuple<MissingWeldInfo, WeldDescriptor> GetBestWeldCaseForGroup(Point3D conPoint1, Tuple<MissingWeldInfo, WeldDescriptor> potencionalPair, KeyValuePair<string, List<Tuple<MissingWeldInfo, WeldDescriptor>>> group)
        {
            potencionalPair = group.Value[0];
            if (group.Value.Count == 1)
            {
                return potencionalPair;
            }

            WeldInRegion maxWeldInRegion = WeldInRegion.Outside;
            potencionalPair = group.Value[0];
            foreach (Tuple<MissingWeldInfo, WeldDescriptor> item in group.Value)
            {
                // Example: results Mid, AllEndsInLenNotFit, OneOfEnds select Mid first, then
                // AllEndsInLenNotFit replaces it, and OneOfEnds is blocked by the higher rank, so
                // the second item is returned.
                WeldInRegion weldInRegion = IsWeldInRegion(item.Item1, item.Item2, conPoint1);
                switch (weldInRegion)
                {
                    case WeldInRegion.AllEndsInLenFit:
                        potencionalPair = item;
                        maxWeldInRegion = weldInRegion;
                        break;
                    case WeldInRegion.AllEndsInLenNotFitWeldOnMiddle:
                        if (maxWeldInRegion != WeldInRegion.AllEndsInLenFit)
                        {
                            potencionalPair = item;
                            maxWeldInRegion = weldInRegion;
                        }

                        break;
                    case WeldInRegion.AllEndsInLenNotFit:
                        if (maxWeldInRegion == WeldInRegion.AllEndsInLenFit || maxWeldInRegion == WeldInRegion.AllEndsInLenNotFitWeldOnMiddle)
                        {
                            break;
                        }

                        potencionalPair = item;
                        maxWeldInRegion = weldInRegion;
                        break;
                    case WeldInRegion.AllEndsInLenNotFitWeldOnSide:
                        if (maxWeldInRegion != WeldInRegion.AllEndsInLenFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFit)
                        {
                            potencionalPair = item;
                            maxWeldInRegion = weldInRegion;
                        }

                        break;
                    case WeldInRegion.MidInLenFit:
                    case WeldInRegion.MidInLenNotFit:
                        if (maxWeldInRegion != WeldInRegion.AllEndsInLenFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnSide)
                        {
                            potencionalPair = item;
                            maxWeldInRegion = weldInRegion;
                        }

                        break;
                    case WeldInRegion.OneOfEndsAndMidInLenFit:
                    case WeldInRegion.OneOfEndsAndMidInLenNotFit:
                        if (maxWeldInRegion != WeldInRegion.AllEndsInLenFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnSide && maxWeldInRegion != WeldInRegion.MidInLenFit && maxWeldInRegion != WeldInRegion.MidInLenNotFit)
                        {
                            potencionalPair = item;
                            maxWeldInRegion = weldInRegion;
                        }

                        break;
                    case WeldInRegion.OneOfEndsInLenFit:
                    case WeldInRegion.OneOfEndsInLenNotFit:
                        if (maxWeldInRegion != WeldInRegion.AllEndsInLenFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnMiddle && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFit && maxWeldInRegion != WeldInRegion.AllEndsInLenNotFitWeldOnSide && maxWeldInRegion != WeldInRegion.MidInLenFit && maxWeldInRegion != WeldInRegion.MidInLenNotFit && maxWeldInRegion != WeldInRegion.OneOfEndsAndMidInLenFit && maxWeldInRegion != WeldInRegion.OneOfEndsAndMidInLenNotFit)
                        {
                            potencionalPair = item;
                            maxWeldInRegion = weldInRegion;
                        }

                        break;
                }
            }

            return potencionalPair;
        }
    }
}
