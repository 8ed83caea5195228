/*
 * Rebuilds the geometry of a substructure from the structural model. Each connected member at each
 * connection point is first resolved to a design member and linked to matching theoretical
 * members. Real members with no underlying members and theoretical members with no connection
 * points are then dropped, and loading geometry is set for those that remain. Supports are then
 * regenerated from free ends, and a final pass creates a theoretical member for any connected
 * member still missing from the substructure. The order matters: pruning and support creation read
 * the connection points attached in the first pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.DataModel.Query;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.ForceDistribution;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Results;
using SyneLin.Connections;
using SyneLin.ConnectionBuilder.Common;
using PrideZa.Diagnostics;
using Perst;
using StructuralModelTools;


namespace SyneLin.ConnectionBuilder.Substructure
{
    public static class StructureGeometyrBuilder
    {
        //------------------------------------------------------------------------
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("connectionbuilder.substructure.structuregeometyrbuilder");

        /// <summary>
        /// Throws when the analysis model is missing. The substructure is used without null checks
        /// from the connection-point loop on, so only the log line tolerates a null substructure.
        /// </summary>
        static public void GenerateStructereData(IServiceInputParam serviceInputParam, ISubStructure subStructure, bool update = true)
        {
            ideaLogger.LogDebug($"GenerateStructureData of structure {subStructure?.Id} - {subStructure?.Name}");

            if (serviceInputParam.AnalysisModel == null)
            {
                throw new Exception($"AnalysisModel is required!");
            }

            // Container of 1D members keyed by id, used to resolve connected members whose
            // DesignMember is not yet an IDesignMember.
            IContainer<IMember1D> mbCon = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>(); //структурная модель м1д балки
            IContainer<IDesignMember> designMemberCon = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IDesignMember>();
            IList<IConnectionPoint> ConnectionPointsCon = subStructure.Geometry.ConnectionPoints;
            foreach (IConnectionPoint connectionPoint in ConnectionPointsCon)
            {
                List<IConnectedMember> toBeDeleted = new List<IConnectedMember>();
                foreach (IConnectedMember connectedMember in connectionPoint.ConnectedMembers)
                {
                    // Here the DesignMember's Id is treated as a 1D member id; if no such 1D
                    // member exists, the connected member is left untouched and not linked to any
                    // theoretical member.
                    if (!(connectedMember.DesignMember is IDesignMember)) //пока DesignMember не из м1д, то...
                    {
                        IMember1D mbC;
                        if (!mbCon.GetElements().TryGetValue(connectedMember.DesignMember.Id, out mbC)) continue; //находим итемы м1д по id

                        //добавить поиск дизайнмембера по id м1д и установить это знач.
                        var designMember = MemberDesignGroupTools.GetDesignMemberSafe(serviceInputParam.StructuralModel.ContainerStorage, mbC);
                        // Scans every design member and takes the first whose Members contain the
                        // 1D member by Id, replacing the result of GetDesignMemberSafe. If none
                        // matches, that earlier result is kept, and a null result skips the
                        // connected member.
                        foreach (var item in designMemberCon.GetElements().Values)
                        {
                            if (item.Members.Any(c => c.Id == mbC.Id))
                            {
                                designMember = item;
                                break;
                            }
                        }
                        if (designMember == null) continue;
                        connectedMember.DesignMember = designMember;
                        // The connected member now points at the design member and records its id
                        // as a string, and the design member takes the 1D member's name.
                        connectedMember.OriginalModelId = designMember.Id.ToString();
                        designMember.Name = mbC.Name;
                        designMember.Modify();
                    }
                    else
                    {
                        // Already a design member, so only the original model id is refreshed.
                        connectedMember.OriginalModelId = connectedMember.DesignMember.Id.ToString();
                    }
                    (connectedMember as IPersistentBase).Modify();

                    //найти в подконструкции точку и мембер и добавить линк м1д ссылку.
                    foreach (IDesignMemberInSubStructure _designMemb in subStructure.Geometry.TheoreticalMembers)
                    {
                        // Every theoretical member with the same design member id gets this
                        // connection point, which is what later keeps it from being pruned for
                        // having no connections.
                        if (connectedMember.DesignMember.Id == _designMemb.DesignMember.Id)
                        {
                            _designMemb.AddPoint(connectionPoint);
                            _designMemb.Modify();
                            continue;
                        }
                    }
                }
                foreach (IConnectedMember connectedMember in toBeDeleted)
                {
                    connectionPoint.ConnectedMembers.Remove(connectedMember);
                }
                // Persisted after all its connected members have been processed.
                connectionPoint.Modify();
            }

            // Удаляем пустые D Member-в
            List<IDesignMemberInSubStructure> dmToRemove = new List<IDesignMemberInSubStructure>();
            // Real members whose design member has no 1D members are removed before anything
            // indexes Members[0] or builds loading geometry for them.
            foreach (IDesignMemberInSubStructure designMemb in subStructure.Geometry.RealMembers)
            {
                if (designMemb.DesignMember.Members.Count == 0)
                    dmToRemove.Add(designMemb);
            }
            foreach (IDesignMemberInSubStructure designMemb in dmToRemove)
                subStructure.Geometry.RealMembers.Remove(designMemb);
            dmToRemove.Clear();


            // Loading geometry is built for every real member that survived the pruning above.
            foreach (IDesignMemberInSubStructure designMemb in subStructure.Geometry.RealMembers)
            {
                var connectionCount = designMemb.SortedConnections.Count;
                SetLoadingGeometry(serviceInputParam.StructuralModel, designMemb);
            }

            // Удаляем прототипы которые не имеют связанных сечений, и не нужны
            foreach (IDesignMemberInSubStructure designMemb in subStructure.Geometry.TheoreticalMembers)
            {
                // Theoretical members that never received a connection point in the first loop are
                // dropped here.
                if (designMemb.SortedConnections.Count == 0)
                    dmToRemove.Add(designMemb);
            }
            foreach (IDesignMemberInSubStructure designMemb in dmToRemove)
                subStructure.Geometry.TheoreticalMembers.Remove(designMemb);

            // Создаем опоры 
            List<Tuple<IPoint3D, IMatrix44>> nodeList = new List<Tuple<IPoint3D, IMatrix44>>();

            // Both outer ends of each theoretical member become support candidates, with the local
            // coordinate system at position 0 or 1. For example, with two 1D members where the
            // second has 3 elements, numMembLast is 1 and numElemLast is 2. An end is skipped when
            // its point id equals the node id of any connection point.
            foreach (IDesignMemberInSubStructure designMemb in subStructure.Geometry.TheoreticalMembers)
            {
                //cразу добавляем все концы теоретических, т.к. здесь нет стыковки
                //add to list not contain same node for internal points of elements       
                AddPointToList(ConnectionPointsCon, (designMemb.DesignMember.Members[0] as IMember1D).Elements1D[0].LineSegment.StartPoint, (designMemb.DesignMember.Members[0] as IMember1D).GetLcsOnPosition(0),nodeList);
                int numMembLast = designMemb.DesignMember.Members.Count - 1;
                int numElemLast = (designMemb.DesignMember.Members[numMembLast] as IMember1D).Elements1D.Count - 1;
                AddPointToList(ConnectionPointsCon, (designMemb.DesignMember.Members[numMembLast] as IMember1D).Elements1D[numElemLast].LineSegment.EndPoint, (designMemb.DesignMember.Members[numMembLast] as IMember1D).GetLcsOnPosition(1), nodeList);
                SetLoadingGeometry(serviceInputParam.StructuralModel, designMemb);
            }

            foreach (IDesignMemberInSubStructure designMemb in subStructure.Geometry.RealMembers)
            {
                // если заглушка бетонная создаем опору на конец 

                if ((designMemb.DesignMember.Members[0] as IMember1D)?.Elements1D[0]?.CrossSectionBegin.Components.Items[0]?.Material is IMatConcrete)
                {
                    var firstPoint = designMemb.SortedConnections.FirstOrDefault();
                    // An end gets a support only when its connection point has exactly one
                    // connected member, meaning nothing else joins there.
                    if (firstPoint != null && firstPoint.ConnectedMembers.Count == 1)
                    {
                        IPoint3D pt = (designMemb.DesignMember.Members[0] as IMember1D).Elements1D[0].LineSegment.StartPoint;
                        IMatrix44 mat = (designMemb.DesignMember.Members[0] as IMember1D).GetLcsOnPosition(0);
                        nodeList.Add(new Tuple<IPoint3D, IMatrix44>(pt, mat));
                    }

                    var secondPoint = designMemb.SortedConnections.LastOrDefault();
                    // Comparing with firstPoint avoids a second support on a member that has only
                    // one sorted connection.
                    if (secondPoint != firstPoint && secondPoint != null && secondPoint.ConnectedMembers.Count == 1)
                    {
                        int numMembLast = designMemb.DesignMember.Members.Count - 1;
                        int numElemLast = (designMemb.DesignMember.Members[numMembLast] as IMember1D).Elements1D.Count - 1;
                        IPoint3D pt = (designMemb.DesignMember.Members[numMembLast] as IMember1D).Elements1D[numElemLast].LineSegment.EndPoint;
                        IMatrix44 mat = (designMemb.DesignMember.Members[numMembLast] as IMember1D).GetLcsOnPosition(1);
                        nodeList.Add(new Tuple<IPoint3D, IMatrix44>(pt, mat));
                    }
                }

            }



            // Supports are rebuilt from scratch. Each collected point becomes a point support node
            // whose coordinate system uses the matrix's X, Y and Z axes.
            subStructure.Geometry.Supports.Clear();
            foreach (Tuple<IPoint3D, IMatrix44> pt in nodeList)
            {
                IStructurePointSupportNode structPoint = serviceInputParam.StructuralModel.StructureItemFactory.CreateStructurePointSupportNode();
                structPoint.GeoPoint = pt.Item1;
                structPoint.LocalCoordinateSystem = new CoordSystemByVector(pt.Item2.AxisX, pt.Item2.AxisY, pt.Item2.AxisZ);
                subStructure.Geometry.AddSupport(structPoint);
            }

            // Any connected member without a matching beam in the substructure, looked up by
            // design member id, gets a new theoretical member of type Member bound to this
            // connection point.
            foreach (IConnectionPoint connectionPoint in subStructure.Geometry.ConnectionPoints)
            {
                foreach (IConnectedMember connectedMember in connectionPoint.ConnectedMembers)
                {
                    var designMemb = SyneLin.Connections.Structure.SubStructureTools.FindBeamInSubstructure(subStructure.Geometry, connectedMember.DesignMember.Id);
                    if (designMemb == null)
                    {
                        IDesignMemberInSubStructure designMemberInSubStructure = serviceInputParam.StructuralModel.StructureItemFactory.CreateDesMemInSubStructure(connectedMember.DesignMember.Id);
                        designMemberInSubStructure.DesignMember = connectedMember.DesignMember as IDesignMember;
                        designMemberInSubStructure.Type = ConnectedMemberType.Member;
                        subStructure.Geometry.TheoreticalMembers.Add(designMemberInSubStructure);
                        designMemberInSubStructure.AddPoint(connectionPoint);
                        designMemberInSubStructure.Modify();

                        designMemb = designMemberInSubStructure;
                    }
                    var connectionCount = designMemb.SortedConnections.Count;
                }
            }
        }

        /// <summary>
        /// Appends the point and matrix unless the point's model item id equals the node id of any
        /// connection point, and returns whether it was added. Both the point and each node must be
        /// IModelItem, and every pair is checked without stopping early.
        /// </summary>
        static bool AddPointToList(IList<IConnectionPoint> pairs, IPoint3D pt, IMatrix44 mat, List<Tuple<IPoint3D, IMatrix44>> listNd)
        {
            bool contain = false;
            foreach (IConnectionPoint nd in pairs)
            {
                if ((pt as IModelItem).Id == (nd.Node as IModelItem).Id)
                {
                    contain = true;
                }
            }
            if (!contain)
            {
                listNd.Add(new Tuple<IPoint3D, IMatrix44>(pt, mat));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Leaves the loading geometry unchanged when there are no members. A single member reuses
        /// that member's own geometry. Otherwise it chains every element's line segment, in member
        /// order and then element order, into a new polyline; for example, two members with 2 and 3
        /// elements give 5 segments.
        /// </summary>
        static void SetLoadingGeometry(IStructuralModel structuralModel, IDesignMemberInSubStructure dmS)
        {
            if (dmS.DesignMember.Members.Count == 0)
                return;


            if (dmS.DesignMember.Members.Count == 1)
            {
                dmS.LoadingGeometry = (dmS.DesignMember.Members[0] as IMember1D).Geometry;
                dmS.Modify();
                return;
            }

            IPolyLine3D polyline = structuralModel.GeomItemFactory.CreatePolyline();
            foreach (IModelItem member in dmS.DesignMember.Members)
            {
                foreach (IElement1D el1D in (member as IMember1D).Elements1D)
                    polyline.Add(el1D.LineSegment);
            }

            dmS.LoadingGeometry = polyline;
            dmS.Modify();
        }
    }
}
