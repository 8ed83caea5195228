/*
 * Applies editing operations to a structural model kept in container storage. Most public
 * operations clone the incoming storage, write shallow copies of connection points, design
 * members, supports, load cases or reinforcement items into the clone, and return it with a
 * ChangeLogger of ObjectDiff entries, sometimes with a new item id. Creating or deleting a member
 * keeps several things in step: supports, the member lists of connection points, and the point
 * loads in every load case of the substructure's loading. Point and rotation edits re-orient
 * supports through a DesignMemberWrapper, then call Update3DReinforcement. That method maps the
 * bar groups and stirrups of a reinforced section onto stored rebars, rebar shapes and stirrup
 * patterns, using ids from ReinforcementIdGenerator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using IDesignMember = CI.Common.CheckMember.IDesignMember;

namespace PrideZa.SMember
{
    internal partial class ProjectTree : ISubStructureService
    {
        public ProjectTree()
        {
        }

        /// <summary>
        /// Places a new connection point at a relative position along an existing member of the
        /// substructure and records that member as its continuous Bearing member. It creates a
        /// connection project file for the point and returns the new connection id, the changed
        /// clone and a log holding one diff.
        /// </summary>
        public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateConnectionPointRel(
            CreateConnectionPointParameters add,
            ContainerStorageImmutable currentStorage)
        {
            // All writes below go into this clone, and the clone is what the method returns. The
            // factories are built on the clone so that the items they create belong to the same
            // storage.
            var storage = currentStorage.Clone();

            var geomFactory = new GeomItemFactory3D(storage);
            var structureFactory = new StructureItemFactory(storage);

            // The stored member is not edited in place. A shallow copy is changed and written back
            // with Update under the same id, so DesignMemberInSubStructureId must exist in the
            // container.
            var dm = ModelItemHelper.CreateShallowCopy<IDesignMemberInSubStructure>(storage.GetContainer<IDesignMemberInSubStructure>()[add.DesignMemberInSubStructureId]);
            var pointOnLine = geomFactory.CreatePointOnLine();
            pointOnLine.Line = dm.Geometry;
            // With IsRelative set, the point is placed by RelativePosition along the member's
            // geometry rather than by coordinates, and FromStart picks the end the position is
            // counted from.
            pointOnLine.IsRelative = true;
            pointOnLine.RelativePosition = add.RelativePosition;
            pointOnLine.FromStart = add.FromStart;

            var newConnection = structureFactory.CreateConnectionPoint();
            newConnection.Point = pointOnLine;
            int connectionId = newConnection.Id;
            // The name is the connection-point prefix followed by the id the factory assigned, so
            // a connection with id 7 ends in "7".
            newConnection.Name = NamePrefixes.ConnectionPoint + connectionId.ToString();
            newConnection.Description = Page.UpdateDirectory(49053);

            // The member the point lies on joins as continuous and of type Bearing. Members
            // attached later by CreateDesignMemberInSubStructure join as Connected, and that
            // method checks for Connected members when it decides whether to drop a support.
            var connectedMember = new ConnectedMember(newConnection);
            connectedMember.MemberId = dm.DesignMember.Id;
            connectedMember.Member = dm.DesignMember;
            connectedMember.IsContinuous = true;
            connectedMember.MemberType = ConnectedMemberType.Bearing;
            int memberId = dm.DesignMember.Id;
            connectedMember.Name = memberId.ToString();
            newConnection.Members.Add(connectedMember);
            // The member copy now refers to the new connection point and replaces the stored
            // member under its own id.
            dm.ConnectionPoint = newConnection;
            storage.GetContainer<IDesignMemberInSubStructure>().Update(dm, dm.Id);

            // The geometry comes from the parameters rather than from storage. Its copy gains the
            // connection point and is stored under the geometry's own model item id.
            var subStructureGeometry = add.SubStructureGeometry.CreateCopy();
            subStructureGeometry.ConnectionPoints.Add(newConnection);
            storage.GetContainer<ISubStructureGeometry>().Update(subStructureGeometry, ((IModelItem)subStructureGeometry).Id);

            var location = add.SubStructure.ProjectLocation;
            string projectFileName = location.ProjectFileName;
            string projectDirectory = Path.GetDirectoryName(projectFileName);
            string subStructureDirectory = location.GetSubStructureDirectory(((IModelItem)subStructureGeometry).Id);
            // The connection project sits in the main project's directory, under a file name
            // formatted from the Page.UpdateDirectory(4727) value and the connection id.
            string connectionProjectPath = Path.Combine(projectDirectory, string.Format(Page.UpdateDirectory(4727), newConnection.Id));
            var inputData = new ServiceInputData();
            inputData.ProjectData = storage.GetProjectData(add.SubStructure.Settings.ProjectDataId);
            // The project is created with the substructure's project-settings directory.
            // ProjectFileName is then stored as a path relative to the main project file, not as
            // an absolute path.
            ConnectionProjectFactory.CreateProject(connectionProjectPath, newConnection, inputData, Path.Combine(subStructureDirectory, SyneLin.Constants.CCM_ProjectSettingsDir));
            newConnection.ProjectFileName = PathHelper.GetRelativePath(projectFileName, connectionProjectPath);
            // The substructure receives the connection after ProjectFileName is set and before the
            // connection project is closed.
            add.SubStructure.UpdateConnection(newConnection, false);
            ConnectionProjectFactory.CloseProject(connectionProjectPath);

            var changeLogger = new ChangeLogger();
            // The diff carries a null text, unlike the connection diffs in the member operations,
            // which use a Page.UpdateDirectory value.
            changeLogger.Add(new ObjectDiff(newConnection.Id, newConnection.GetType(), null));
            return Tuple.Create(newConnection.Id, storage, changeLogger);
        }

        /// <summary>
        /// Builds a member that ends at, or runs through, an existing connection point and wraps it
        /// in a new design member. It adds pinned supports at the member's free ends and attaches
        /// the member to the connection as Connected. It also adds point loads at the member's ends
        /// to every load case of the substructure's loading. The new member's id is returned.
        /// </summary>
        public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateDesignMemberInSubStructure(
            CreateDesignMemberInSubstructureParameters add,
            ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var geomFactory = new GeomItemFactory3D(storage);
            var structureFactory = new StructureItemFactory(storage);
            var checkMemberFactory = new CheckMemberFactory(storage);
            var loadingFactory = new LoadingItemFactoryEC(storage);

            // The first segment runs from BeginPoint to the connection's own point object.
            // BeginPoint is added to storage, but the connection point is reused, so the member
            // shares that point with the connection.
            geomFactory.AddPoint(add.BeginPoint);
            var segment = geomFactory.CreateLineSegment(add.BeginPoint, add.ConnectionPoint.Point);
            var polyLine = geomFactory.CreatePolyLine();
            polyLine.Segments.Add(segment);
            var element = structureFactory.CreateElement1D();
            element.Segment = segment;
            // Both ends of every element take the same cross-section, so the member has one
            // constant section along its length.
            var crossSection = storage.GetContainer<ICrossSection>()[add.CrossSectionId];
            element.CrossSectionBegin = crossSection;
            element.CrossSectionEnd = crossSection;
            var member = structureFactory.CreateMember1D();
            member.Elements.Add(element);

            // With EndPoint given, a second element continues from the connection point to
            // EndPoint, giving a two-segment polyline that passes through the connection. Without
            // EndPoint the member stops at the connection and has one element.
            if (add.EndPoint != null)
            {
                geomFactory.AddPoint(add.EndPoint);
                segment = geomFactory.CreateLineSegment(add.ConnectionPoint.Point, add.EndPoint);
                polyLine.Segments.Add(segment);
                element = structureFactory.CreateElement1D();
                element.Segment = segment;
                element.CrossSectionBegin = crossSection;
                element.CrossSectionEnd = crossSection;
                member.Elements.Add(element);
            }

            member.Geometry = polyLine;

            var designMember = checkMemberFactory.CreateDesignMember();
            int designMemberId = designMember.Id;
            // The name is the design-member prefix plus the new id, built the same way as
            // connection names.
            designMember.Name = NamePrefixes.DesignMember + designMemberId.ToString();
            designMember.AddMember(member, null);

            var dmis = structureFactory.CreateDesignMemberInSubStructure();
            dmis.DesignMember = designMember;
            // The design member in the substructure shares the member's polyline as its geometry
            // and keeps a reference to the connection point it attaches to.
            dmis.MemberType = ConnectedMemberType.Connected;
            dmis.Geometry = member.Geometry;
            dmis.ConnectionPoint = add.ConnectionPoint;

            var subStructureGeometry = add.SubStructure.Geometry.CreateCopy();
            subStructureGeometry.DesignMembers.Add(dmis);

            // Each free end receives two supports: a structure support node, kept in the
            // substructure geometry's Supports list, and a point support node, added to storage
            // through AddToStorage. Both are pinned.
            if (add.BeginPoint != null)
            {
                var support = structureFactory.CreateStructurePointSupportNode();
                support.Point = add.BeginPoint;
                // The matrix at relative position 0 gives the member's axes at its begin point,
                // and those axes orient the support there.
                support.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(0d));
                SetPinnedSupport(support as ISupportGeneral);
                subStructureGeometry.Supports.Add(support);

                var pointSupport = structureFactory.CreatePointSupportNode();
                pointSupport.Point = add.BeginPoint;
                pointSupport.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(0d));
                SetPinnedSupport(pointSupport as ISupportGeneral);
                pointSupport.AddToStorage();
            }

            if (add.EndPoint != null)
            {
                var support = structureFactory.CreateStructurePointSupportNode();
                support.Point = add.EndPoint;
                support.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(1d));
                SetPinnedSupport(support as ISupportGeneral);
                subStructureGeometry.Supports.Add(support);

                var pointSupport = structureFactory.CreatePointSupportNode();
                pointSupport.Point = add.EndPoint;
                // This end point support takes its axes at relative position 1, as the
                // structure support above does.
                pointSupport.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(1d));
                SetPinnedSupport(pointSupport as ISupportGeneral);
                pointSupport.AddToStorage();
            }

            // The geometry copy is written after both ends have added their supports, so a single
            // Update stores all of them.
            storage.GetContainer<ISubStructureGeometry>().Update(subStructureGeometry, ((IModelItem)subStructureGeometry).Id);

            var connectedMember = new ConnectedMember(add.ConnectionPoint);
            connectedMember.MemberId = designMember.Id;
            connectedMember.Member = designMember;
            // The member counts as continuous exactly when EndPoint exists, that is, when it
            // passes through the connection instead of ending at it. The load loop below uses this
            // flag.
            connectedMember.IsContinuous = add.EndPoint != null;
            connectedMember.MemberType = ConnectedMemberType.Connected;
            designMemberId = designMember.Id;
            connectedMember.Name = designMemberId.ToString();

            // Members is copied into a new list before the member is added. The new list is
            // assigned to the shallow copy, so the stored connection's own list is not modified.
            var connection = ModelItemHelper.CreateShallowCopy<IConnectionPoint>(add.ConnectionPoint);
            var members = connection.Members.ToList();
            members.Add(connectedMember);
            connection.Members = members;

            // The member just added is Connected, so this branch always runs here. Any structure
            // support sitting on the connection's point object is removed from the geometry copy
            // and from the support container.
            if (connection.Members.Any(m => m.MemberType == ConnectedMemberType.Connected))
            {
                var connectionSupport = subStructureGeometry.Supports.FirstOrDefault(s => s.Point == connection.Point);
                if (connectionSupport != null)
                {
                    subStructureGeometry.RemoveSupport(connectionSupport.Id);
                    storage.GetContainer<IStructurePointSupportNode>().Remove(connectionSupport.Id);
                }
            }

            storage.GetContainer<IConnectionPoint>().Update(connection, connection.Id);

            // Every load case in the substructure's loading gets a point load at PositionX 0 on
            // the new member, plus a second one at 1 when the member is continuous. With 3 load
            // cases and a continuous member, 6 loads are added.
            var loading = ModelItemHelper.CreateShallowCopy<ISubStructureLoading>(add.SubStructure.Loading);
            var loadCases = storage.GetContainer<IStructureLoadCase>();
            for (int i = 0; i < loading.LoadCases.Count; i++)
            {
                // Each load case is changed as a shallow copy and stored back under its own id.
                // The loading copy is written once, after the loop.
                var loadCase = ModelItemHelper.CreateShallowCopy<IStructureLoadCase>(loading.LoadCases[i]);
                var pointLoad = loadingFactory.CreatePointLoadOnLine();
                pointLoad.ReferenceLine = member.Geometry;
                pointLoad.PositionX = 0d;
                loadCase.PointLoadsOnLine.Add(pointLoad);
                if (connectedMember.IsContinuous)
                {
                    pointLoad = loadingFactory.CreatePointLoadOnLine();
                    pointLoad.ReferenceLine = member.Geometry;
                    pointLoad.PositionX = 1d;
                    loadCase.PointLoadsOnLine.Add(pointLoad);
                }

                loadCases.Update(loadCase, loadCase.Id);
            }

            storage.GetContainer<ISubStructureLoading>().Update(loading, loading.Id);

            var changeLogger = new ChangeLogger();
            changeLogger.Add(new ObjectDiff(connection.Id, connection.GetType(), Page.UpdateDirectory(22677)));
            // The returned id is that of the design member in the substructure, not the design
            // member or the connection.
            return Tuple.Create(dmis.Id, storage, changeLogger);
        }

        /// <summary>
        /// Removes a member from the substructure. It detaches the member from each of its
        /// connection points and restores a support where a connection is left with a single
        /// non-continuous member. It strips the member's loads, then deletes the design member, its
        /// reinforcement, its geometry, and any supports no longer touched by an element.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> DeleteDesignMemberInSubStructure(
            DeleteDesignMemberInSubstructureParameters del, ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var changeLogger = new ChangeLogger();
            var dmis = storage.GetContainer<IDesignMemberInSubStructure>()[del.DesignMemberInSubStructureId];
            var connectionPoints = storage.GetContainer<IConnectionPoint>();
            var subStructureGeometry = del.SubStructure.Geometry.CreateCopy();

            // FindMember writes both of these through ref parameters. They are shared across loop
            // iterations and are only read right after the call that sets them.
            double relativePosition = 0d, otherPosition = 0d;
            foreach (var original in dmis.ConnectionPoints)
            {
                var connection = ModelItemHelper.CreateShallowCopy<IConnectionPoint>(original);
                // The member to detach is matched by reference to this design member. The member
                // list is copied before removal, so the stored connection's list is left as it
                // was.
                var removedMember = connection.Members.FirstOrDefault(m => m.Member == dmis.DesignMember);
                connection.Members = connection.Members.ToList();
                connection.Members.Remove(removedMember);
                connectionPoints.Update(connection, connection.Id);

                // When exactly one member remains and it is not continuous, that member ends at
                // this point. A pinned structure support is then placed at the original
                // connection's point.
                if (connection.Members.Count == 1)
                {
                    if (!connection.Members[0].IsContinuous)
                    {
                        var support = new StructureItemFactory(storage).CreateStructurePointSupportNode();
                        support.Point = original.Point;
                        var wrapper = new DesignMemberWrapper(connection.Members[0].Member as IDesignMember);
                        // GetPositionOnMember maps the point to a position along the whole design
                        // member. FindMember returns the sub-member containing that position,
                        // within a tolerance of 1e-10, and writes the position relative to that
                        // sub-member into relativePosition.
                        double position = wrapper.GetPositionOnMember(support.Point, false);
                        var member = wrapper.FindMember(position, false, true, ref relativePosition, ref otherPosition, 1e-10);
                        // When no sub-member is found, the support is still added, but this code
                        // does not set its LocalCoordinateSystem.
                        if (member != null)
                        {
                            support.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(relativePosition));
                        }

                        SetPinnedSupport(support as ISupportGeneral);
                        subStructureGeometry.Supports.Add(support);
                    }
                }

                // A diff is logged for every connection the member belonged to, whether or not a
                // support was added.
                changeLogger.Add(new ObjectDiff(connection.Id, connection.GetType(), Page.UpdateDirectory(22677)));
            }

            subStructureGeometry.RemoveDesignMember(del.DesignMemberInSubStructureId);
            storage.GetContainer<ISubStructureGeometry>().Update(subStructureGeometry, ((IModelItem)subStructureGeometry).Id);

            // The 1D members are collected into an array before anything is removed. membersGeom
            // is a lazy projection of that array and is used to match loads by their
            // ReferenceLine.
            var members = dmis.DesignMember.Members.OfType<IMember1D>().ToArray();
            var membersGeom = members.Select(m => m.Geometry);

            var loading = ModelItemHelper.CreateShallowCopy<ISubStructureLoading>(del.SubStructure.Loading);
            var loadCases = storage.GetContainer<IStructureLoadCase>();
            var pointLoads = storage.GetContainer<IPointLoadOnLine>();
            for (int i = 0; i < loading.LoadCases.Count; i++)
            {
                var loadCase = ModelItemHelper.CreateShallowCopy<IStructureLoadCase>(loading.LoadCases[i]);
                // The lists are copied, and the matching loads are snapshotted with ToArray, so
                // removing from a list while iterating it is allowed. Point loads are also removed
                // from their own container, while line loads are only taken out of the load case.
                loadCase.PointLoadsOnLine = loadCase.PointLoadsOnLine.ToList();
                foreach (var pointLoad in loadCase.PointLoadsOnLine.Where(l => membersGeom.Contains(l.ReferenceLine)).ToArray())
                {
                    pointLoads.Remove(pointLoad.Id);
                    loadCase.PointLoadsOnLine.Remove(pointLoad);
                }

                loadCase.LoadsOnLine = loadCase.LoadsOnLine.ToList();
                foreach (var lineLoad in loadCase.LoadsOnLine.Where(l => membersGeom.Contains(l.ReferenceLine)).ToArray())
                {
                    loadCase.LoadsOnLine.Remove(lineLoad);
                }

                loadCases.Update(loadCase, loadCase.Id);
            }

            storage.GetContainer<ISubStructureLoading>().Update(loading, loading.Id);
            // RemoveReinforcement looks up the reinforced member under the design member's id, so
            // the same id serves both removals.
            storage.GetContainer<IDesignMemberInSubStructure>().Remove(dmis.Id);
            storage.GetContainer<IDesignMember>().Remove(dmis.DesignMember.Id);
            RemoveReinforcement(dmis.DesignMember.Id, storage);

            var member1DsContainer = storage.GetContainer<IMember1D>();
            var elementsContainer = storage.GetContainer<IElement1D>();
            var polyLinesContainer = storage.GetContainer<IPolyLine3D>();
            var segmentsContainer = storage.GetContainer<ILineSegment3D>();
            // For each member, the member, its polyline, its elements and its segments are removed
            // before the support scan below. Supports used only by the deleted member therefore
            // find no element left at their point.
            foreach (var member in members)
            {
                member1DsContainer.Remove(member.Id);
                polyLinesContainer.Remove(member.Geometry.Id);

                foreach (var element in member.Elements)
                {
                    elementsContainer.Remove(element.Id);
                    segmentsContainer.Remove(((IModelItem)element.Segment).Id);
                }

                var unusedSupports = new List<IStructurePointSupportNode>();
                foreach (var support in subStructureGeometry.Supports)
                {
                    // A structure support counts as unused when no element still in storage starts
                    // or ends at its point object. For example, the begin support of the deleted
                    // member goes, while a support shared with another member's end stays.
                    if (!elementsContainer.Any(e => e.Segment.EndPoint == support.Point || e.Segment.StartPoint == support.Point))
                    {
                        unusedSupports.Add(support);
                    }
                }

                var supportsContainer = storage.GetContainer<IStructurePointSupportNode>();
                foreach (var support in unusedSupports)
                {
                    subStructureGeometry.RemoveSupport(support.Id);
                    supportsContainer.Remove(support.Id);
                }

                var pointSupportsContainer = storage.GetContainer<IPointSupportNode>();
                var unusedPointSupports = new List<IPointSupportNode>();
                // The same test runs over the whole point-support container, not only over this
                // substructure's supports.
                foreach (var support in pointSupportsContainer)
                {
                    if (!elementsContainer.Any(e => e.Segment.EndPoint == support.Point || e.Segment.StartPoint == support.Point))
                    {
                        unusedPointSupports.Add(support);
                    }
                }

                foreach (var support in unusedPointSupports)
                {
                    pointSupportsContainer.Remove(support.Id);
                }
            }

            return Tuple.Create(storage, changeLogger);
        }

        /// <summary>
        /// Clears MasterConnectionId on a copy of the given connection point. When storage has no
        /// connection-point container, the original storage is returned with an empty log.
        /// </summary>
        public (ContainerStorageImmutable, ChangeLogger) ResetMasterConnection(
            IConnectionPoint connectionPoint,
            ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            IContainer<IConnectionPoint> cpc;
            if (storage.TryGetContainer(out cpc))
            {
                var cp = ModelItemHelper.CreateShallowCopy<IConnectionPoint>(connectionPoint);
                cp.MasterConnectionId = null;
                cpc.Update(cp, connectionPoint.Id);

                var changeLogger = new ChangeLogger();
                changeLogger.Add(new ObjectDiff(connectionPoint.Id, connectionPoint.GetType(), Page.UpdateDirectory(49092)));
                return (storage, changeLogger);
            }

            return (currentStorage, new ChangeLogger());
        }

        /// <summary>
        /// Sets the same RotationRx on copies of every element of every 1D member of the design
        /// member, then re-orients the supports passed in the parameters.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> SetDesignMemberRotationX(SetDesignMemberRotationXParams param, ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var changeLogger = new ChangeLogger();

            // The query is lazy, and each enumeration would make fresh copies. The foreach below
            // enumerates it once, so each element is copied, logged and stored exactly once.
            IEnumerable<IElement1D> elements = param.Member.DesignMember.Members
                .OfType<IMember1D>()
                .SelectMany(m => m.Elements)
                .Select(e =>
                {
                    var copy = ModelItemHelper.CreateShallowCopy2<IElement1D>(e);
                    copy.RotationRx = param.RotationX;
                    return copy;
                });

            var elementsContainer = storage.GetContainer<IElement1D>();
            foreach (var e in elements)
            {
                changeLogger.Add(new ObjectDiff(e.Id, e.GetType(), Page.UpdateDirectory(23227)));
                elementsContainer.Update(e, e.Id);
            }

            // Either support list may be null, in which case the helper returns without changing
            // anything.
            UpdateStructureSupports(storage, changeLogger, param.Member.DesignMember, param.StructureSupports);
            UpdatePointSupports(storage, changeLogger, param.Member.DesignMember, param.PointSupports);

            return Tuple.Create(storage, changeLogger);
        }

        /// <summary>
        /// Writes moved points, finds every design member whose 1D members reference a moved point
        /// by id, re-orients the structure supports at that member's points, and rebuilds the
        /// reinforcement of every member found.
        /// </summary>
        public (ContainerStorageImmutable, ChangeLogger) UpdatePoints(
            IEnumerable<IPoint3D> points,
            ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var changeLogger = new ChangeLogger();

            var pointsContainer = storage.GetContainer<IPoint3D>();
            var pointsOnLineContainer = storage.GetContainer<IPointOnLine>();
            var supportsContainer = storage.GetContainer<IStructurePointSupportNode>();

            // Maps each affected design member to the structure supports collected for it.
            // Supports from several moved points accumulate in one list per member.
            var sendCommandsDictionary = new Dictionary<IDesignMember, List<IStructurePointSupportNode>>();
            var designMembersContainer = storage.GetContainer<IDesignMember>();
            // A set, so a member hit by several moved points is rebuilt only once.
            HashSet<int> members = new HashSet<int>();

            foreach (var point in points)
            {
                var mi = point as IModelItem;
                if (point is IPointOnLine pointOnLine)
                {
                    // Update of a point on line.
                    changeLogger.Add(() => ObjectDiffTools.GetDifferences<IPoint3D>((IPoint3D)pointsOnLineContainer[mi.Id], point));
                    pointsOnLineContainer.Update(pointOnLine, mi.Id);
                }
                else
                {
                    // Update of ProjectPoint - e.g. in connection check.
                    changeLogger.Add(() => ObjectDiffTools.GetDifferences<IPoint3D>(pointsContainer[mi.Id], point));
                    pointsContainer.Update(point, mi.Id);
                }

                // For one point, supports are gathered from the first matching design member that
                // has any. Later matches for the same point only add their ids to the rebuild set.
                bool supportsCollected = false;
                foreach (var dm in designMembersContainer)
                {
                    var memberParts = dm.Members.OfType<IMember1D>();
                    if (memberParts.Any(m => ContainsPoint(m, point)))
                    {
                        if (!supportsCollected)
                        {
                            // Each point of the member parts is mapped to the first support whose
                            // point is that same object. Points without a support drop out.
                            var supports = memberParts.GetAllPoints()
                                .Select(pt => supportsContainer.FirstOrDefault(s => s.Point == pt))
                                .Where(s => s != null)
                                .ToArray();
                            if (supports.Length != 0)
                            {
                                List<IStructurePointSupportNode> structureSupportNodes;
                                if (!sendCommandsDictionary.TryGetValue(dm, out structureSupportNodes))
                                {
                                    structureSupportNodes = new List<IStructurePointSupportNode>(supports.Length);
                                    sendCommandsDictionary.Add(dm, structureSupportNodes);
                                }

                                structureSupportNodes.AddRange(supports);
                                supportsCollected = true;
                            }
                        }

                        members.Add(dm.Id);
                    }
                }
            }

            if (sendCommandsDictionary.Count > 0)
            {
                foreach (var item in sendCommandsDictionary)
                {
                    UpdateStructureSupports(storage, changeLogger, item.Key, item.Value);
                }
            }

            // The clone is passed as storage, so the rebuild writes straight into it with
            // forceUpdate set. Ids with no reinforced design member are skipped by the per-id
            // overload.
            Update3DReinforcement(members.ToList(), storage, null, true);

            return (storage, changeLogger);
        }

        /// <summary>
        /// Works like UpdatePoints, but the member and the supports to re-orient come from the
        /// parameters instead of a search. Reinforcement is rebuilt only for param.Member.Id.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> UpdateRelatedMemberPoint(
            UpdateRelatedMemberPointParameters param,
            ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var changeLogger = new ChangeLogger();

            var pointsContainer = storage.GetContainer<IPoint3D>();
            var pointsOnLineContainer = storage.GetContainer<IPointOnLine>();

            foreach (var point in param.Points)
            {
                var mi = point as IModelItem;
                if (point is IPointOnLine pointOnLine)
                {
                    // Update of a point on line.
                    changeLogger.Add(() => ObjectDiffTools.GetDifferences<IPoint3D>((IPoint3D)pointsOnLineContainer[mi.Id], point));
                    pointsOnLineContainer.Update(pointOnLine, mi.Id);
                }
                else
                {
                    // Update of ProjectPoint - e.g. in connection check.
                    changeLogger.Add(() => ObjectDiffTools.GetDifferences<IPoint3D>(pointsContainer[mi.Id], point));
                    pointsContainer.Update(point, mi.Id);
                }
            }

            UpdateStructureSupports(storage, changeLogger, param.Member.DesignMember, param.StructureSupports);
            UpdatePointSupports(storage, changeLogger, param.Member.DesignMember, param.PointSupports);
            Update3DReinforcement(param.Member.Id, storage, null, true);

            return Tuple.Create(storage, changeLogger);
        }

        /// <summary>
        /// Only the three axis vectors of the matrix are used, so any origin the matrix holds is
        /// not carried into the coordinate system.
        /// </summary>
        internal static ICoordSystemByVector CreateCoordSystem(IMatrix44 matrix44)
        {
            return new CoordSystemByVector(matrix44.AxisX, matrix44.AxisY, matrix44.AxisZ);
        }

        /// <summary>
        /// Rigid translations with free rotations in all three directions make a pinned support.
        /// </summary>
        private static void SetPinnedSupport(ISupportGeneral support)
        {
            support.Ux = support.Uy = support.Uz = SupportTypeInDirrection.Rigid;
            support.Rx = support.Ry = support.Rz = SupportTypeInDirrection.Free;
        }

        /// <summary>
        /// For each support, finds the sub-member at the support's point. If one is found, it
        /// stores a copy whose axes follow that sub-member at that position and logs the change.
        /// Supports that lie on no sub-member are skipped. A support whose LocalCoordinateSystem is
        /// null keeps it null, but is still written and logged.
        /// </summary>
        private static void UpdateStructureSupports(ContainerStorageImmutable storage, ChangeLogger changelog, IDesignMember dm, IEnumerable<IStructurePointSupportNode> supports)
        {
            if (supports == null)
            {
                return;
            }

            var supportsContainer = storage.GetContainer<IStructurePointSupportNode>();
            var wrapper = new DesignMemberWrapper(dm);
            double relativePosition = 0d, otherPosition = 0d;
            foreach (var support in supports)
            {
                double position = wrapper.GetPositionOnMember(support.Point, false);
                var member = wrapper.FindMember(position, false, true, ref relativePosition, ref otherPosition, 1e-10);
                if (member != null)
                {
                    var copy = ModelItemHelper.CreateShallowCopy2<IStructurePointSupportNode>(support);
                    if (support.LocalCoordinateSystem != null)
                    {
                        copy.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(relativePosition));
                    }

                    changelog.Add(new ObjectDiff(copy.Id, copy.GetType(), Page.UpdateDirectory(49129)));
                    supportsContainer.Update(copy, copy.Id);
                }
            }
        }

        /// <summary>
        /// Points are compared by model item id, not by reference, so a moved copy with the same id
        /// still matches. For arc segments, the intermediate point counts as well.
        /// </summary>
        private static bool ContainsPoint(IMember1D member, IPoint3D updatedPoint)
        {
            foreach (var element in member.Elements)
            {
                if (GetSegmentPoints(element.Segment).Any(p => ((IModelItem)p).Id == ((IModelItem)updatedPoint).Id))
                {
                    return true;
                }
            }

            return false;
        }

        private static IEnumerable<IPoint3D> GetSegmentPoints(ISegment3D segment)
        {
            if (segment is IArcSegment3D arc)
            {
                return new IPoint3D[] { segment.StartPoint, arc.IntermediatePoint, segment.EndPoint };
            }

            return new IPoint3D[] { segment.StartPoint, segment.EndPoint };
        }

        /// <summary>
        /// Works like UpdateStructureSupports for point support nodes, except that the axes are
        /// always set, even when the support had none.
        /// </summary>
        private static void UpdatePointSupports(ContainerStorageImmutable storage, ChangeLogger changelog, IDesignMember dm, IEnumerable<IPointSupportNode> supports)
        {
            if (supports == null)
            {
                return;
            }

            var supportsContainer = storage.GetContainer<IPointSupportNode>();
            var wrapper = new DesignMemberWrapper(dm);
            double relativePosition = 0d;
            foreach (var support in supports)
            {
                double position = wrapper.GetPositionOnMember(support.Point, false);
                var member = wrapper.FindMember(position, false, true, ref relativePosition, ref position, 1e-10);
                if (member != null)
                {
                    var copy = ModelItemHelper.CreateShallowCopy2<IPointSupportNode>(support);
                    copy.LocalCoordinateSystem = CreateCoordSystem(member.GetCoordinateSystemMatrix(relativePosition));
                    changelog.Add(new ObjectDiff(copy.Id, copy.GetType(), Page.UpdateDirectory(49129)));
                    supportsContainer.Update(copy, copy.Id);
                }
            }
        }

        /// <summary>
        /// Adds a load case to the loading with the given id. If the loading already has cases, the
        /// new case copies point loads from a source case, with full values and line loads, or from
        /// the first case, with positions only. If the loading is empty, point loads are created at
        /// the ends of every Connected member of its substructure. The new case's id is returned.
        /// </summary>
        public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateLoadCase(int loadingId, int? sourceLoadCaseId, ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var loadingFactory = new LoadingItemFactoryEC(storage);
            var loadingsContainer = storage.GetContainer<ISubStructureLoading>();
            ISubStructureLoading loading;
            // The loading is expected to exist. A shallow copy is edited, and it is written back
            // after the new case is added.
            loadingsContainer.TryGetValue(loadingId, out loading);
            loading = ModelItemHelper.CreateShallowCopy<ISubStructureLoading>(loading);

            var loadCasesContainer = storage.GetContainer<IStructureLoadCase>();
            var loadCase = loadingFactory.CreateStructureLoadCase();
            // The name starts from the new id and moves up until it is free. With id 3, when
            // prefix3 and prefix4 are already taken, the case is named prefix5.
            loadCase.Name = GetUniqueName(Page.UpdateDirectory(49172), loadCase.Id, loadCasesContainer.Select(lc => lc.Name));

            if (loading.LoadCases.Count > 0)
            {
                // The highest point-load id across all load cases in storage becomes the base for
                // the copies. A maximum of 12 gives copied loads the ids 13, 14, and so on.
                int lastPointLoadId = 0;
                foreach (var existing in loadCasesContainer)
                {
                    int maxId = existing.PointLoadsOnLine.Count <= 0 ? 0 : existing.PointLoadsOnLine.Max(l => l.Id);
                    lastPointLoadId = Math.Max(lastPointLoadId, maxId);
                }

                if (sourceLoadCaseId.HasValue)
                {
                    // An id not found in this loading falls back to the loading's first case.
                    var source = loading.LoadCases.FirstOrDefault(lc => lc.Id == sourceLoadCaseId.Value) ?? loading.LoadCases[0];
                    loadCase.Type = source.Type;
                    CopyPointLoads(lastPointLoadId, source, loadCase, loadingFactory, false);
                    // Line-load copies are numbered from 1 upward, independent of the point-load
                    // ids.
                    CopyLineLoads(0, source, loadCase, loadingFactory);
                }
                else
                {
                    var first = loading.LoadCases[0];
                    // Without a source, only type, reference line, position and name of each point
                    // load are copied. Force values keep whatever the factory set, and the case
                    // type is not copied.
                    CopyPointLoads(lastPointLoadId, first, loadCase, loadingFactory, true);
                }
            }
            else
            {
                // The query is lazy and is evaluated again for each design member. Distinct
                // removes duplicate entries before only Connected members are kept.
                var connectedMembers = storage.GetContainer<IConnectionPoint>()
                    .SelectMany(cp => cp.Members)
                    .Distinct()
                    .Where(m => m.MemberType == ConnectedMemberType.Connected);
                var subStructure = storage.GetContainer<ISubStructure>().FirstOrDefault(s => s.Loading.Id == loadingId);
                if (subStructure != null)
                {
                    foreach (var dmis in subStructure.Geometry.DesignMembers)
                    {
                        var connectedMember = connectedMembers.FirstOrDefault(m => m.Member == dmis.DesignMember);
                        if (connectedMember != null)
                        {
                            // The loads are placed as in CreateDesignMemberInSubStructure: at
                            // PositionX 0 on the first sub-member's geometry, and also at 1 for
                            // continuous members.
                            var member = dmis.DesignMember.Members[0] as IMember1D;
                            var pointLoad = loadingFactory.CreatePointLoadOnLine();
                            pointLoad.ReferenceLine = member.Geometry;
                            pointLoad.PositionX = 0d;
                            loadCase.PointLoadsOnLine.Add(pointLoad);
                            if (connectedMember.IsContinuous)
                            {
                                pointLoad = loadingFactory.CreatePointLoadOnLine();
                                pointLoad.ReferenceLine = member.Geometry;
                                pointLoad.PositionX = 1d;
                                loadCase.PointLoadsOnLine.Add(pointLoad);
                            }
                        }
                    }
                }
            }

            loading.LoadCases.Add(loadCase);
            loadingsContainer.Update(loading, loading.Id);

            var changeLogger = new ChangeLogger();
            changeLogger.Add(new ObjectDiff(loading.Id, loading.GetType(), Page.UpdateDirectory(31807)));
            changeLogger.Add(new ObjectDiff(loadCase.Id, loadCase.GetType(), null));
            return Tuple.Create(loadCase.Id, storage, changeLogger);
        }

        /// <summary>
        /// Removes a load case and returns the id of a neighbouring case, or -1 when storage held
        /// only one case. Ids come from all load cases in storage, in container order. With [4, 7,
        /// 9], deleting 9 gives 7 and deleting 4 gives 7. An id not in the list gives index -1 and
        /// so picks the first id.
        /// </summary>
        public (int, ContainerStorageImmutable, ChangeLogger) DeleteLoadCase(int loadingId, int loadCaseId, ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            var loadingsContainer = storage.GetContainer<ISubStructureLoading>();
            ISubStructureLoading loading;
            loadingsContainer.TryGetValue(loadingId, out loading);
            loading = ModelItemHelper.CreateShallowCopy<ISubStructureLoading>(loading);

            var loadCasesContainer = storage.GetContainer<IStructureLoadCase>();
            int nextLoadCaseId = -1;
            var ids = loadCasesContainer.Select(lc => lc.Id).ToList();
            if (ids.Count > 1)
            {
                int index = ids.IndexOf(loadCaseId);
                nextLoadCaseId = ids[index == ids.Count - 1 ? index - 1 : index + 1];
            }

            IStructureLoadCase loadCase;
            loadCasesContainer.TryGetValue(loadCaseId, out loadCase);
            loading.LoadCases.Remove(loadCase);
            loadCasesContainer.Remove(loadCaseId);
            loadingsContainer.Update(loading, loading.Id);

            var changeLogger = new ChangeLogger();
            changeLogger.Add(new ObjectDiff(loading.Id, loading.GetType(), Page.UpdateDirectory(31807)));
            return (nextLoadCaseId, storage, changeLogger);
        }

        /// <summary>
        /// Each line load is rebuilt through the factory with every listed property copied. The
        /// copy refers to the same ReferenceLine object as the source.
        /// </summary>
        private static void CopyLineLoads(int lastId, IStructureLoadCase source, IStructureLoadCase target, ILoadingItemFactory factory)
        {
            foreach (var load in source.LoadsOnLine)
            {
                var copy = factory.CreateLoadOnLine();
                copy.Type = load.Type;
                copy.ReferenceLine = load.ReferenceLine;
                copy.Name = load.Name;
                // The chained assignment advances lastId for each copy, so a lastId of 0 numbers
                // the copies 1, 2, 3.
                copy.Id = lastId = lastId + 1;
                copy.Direction = load.Direction;
                copy.CoordSystem = load.CoordSystem;
                copy.Location = load.Location;
                copy.Distribution = load.Distribution;
                copy.StartPosition = load.StartPosition;
                copy.EndPosition = load.EndPosition;
                copy.ValueBegin = load.ValueBegin;
                copy.ValueEnd = load.ValueEnd;
                copy.EccentricityY = load.EccentricityY;
                copy.EccentricityZ = load.EccentricityZ;
                copy.IsRelative = load.IsRelative;
                copy.Origin = load.Origin;
                target.LoadsOnLine.Add(copy);
            }
        }

        /// <summary>
        /// With positionsOnly set, only type, reference line, position and name are copied, and
        /// forces, moments and eccentricities are left as the factory created them.
        /// </summary>
        private static void CopyPointLoads(int lastId, IStructureLoadCase source, IStructureLoadCase target, ILoadingItemFactory factory, bool positionsOnly)
        {
            foreach (var load in source.PointLoadsOnLine)
            {
                var copy = factory.CreatePointLoadOnLine();
                copy.Type = load.Type;
                copy.ReferenceLine = load.ReferenceLine;
                copy.PositionX = load.PositionX;
                copy.Name = load.Name;
                copy.Id = lastId = lastId + 1;
                if (!positionsOnly)
                {
                    copy.Fx = load.Fx;
                    copy.Fy = load.Fy;
                    copy.Fz = load.Fz;
                    copy.Mx = load.Mx;
                    copy.My = load.My;
                    copy.Mz = load.Mz;
                    copy.EccentricityY = load.EccentricityY;
                    copy.EccentricityZ = load.EccentricityZ;
                }

                target.PointLoadsOnLine.Add(copy);
            }
        }

        /// <summary>
        /// Tries number, then number+1, number+2 and so on against existingNames, which is
        /// enumerated again on each try. The returned suffix can therefore differ from number.
        /// </summary>
        private static string GetUniqueName(string prefix, int number, IEnumerable<string> existingNames)
        {
            string name = prefix + number.ToString();
            int offset = 1;
            while (existingNames.Contains(name))
            {
                int next = number + offset;
                name = prefix + next.ToString();
                offset++;
            }

            return name;
        }

        /// <summary>
        /// Replaces the patterns of one stored stirrup set. A diff with empty text is logged only
        /// when the stirrups were found.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> UpdateStirrupPattern(int stirrupId, IRebarStirrupPatternCollection patterns, ContainerStorageImmutable currentStorage)
        {
            var storage = currentStorage.Clone();
            new StructureItemFactory(storage);
            var changeLogger = new ChangeLogger();
            var stirrups = UpdateStirrupPatterns(stirrupId, storage, patterns);
            if (stirrups != null)
            {
                changeLogger.Add(new ObjectDiff(stirrupId, stirrups.GetType(), ""));
            }

            return Tuple.Create(storage, changeLogger);
        }

        public Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(IReinforcedDesignMember reinforcedDesignMemberBase, ContainerStorageImmutable storage, ContainerStorageImmutable currentStorage, bool forceUpdate)
        {
            return Update3DReinforcement(reinforcedDesignMemberBase.Id, storage, currentStorage, forceUpdate);
        }

        /// <summary>
        /// A null storage is replaced by one clone of currentStorage, and every id is rebuilt into
        /// that same clone. The logs of the single-id calls are not kept, so a fresh empty log is
        /// returned.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(IList<int> reinforcedDesignMemberBaseIds, ContainerStorageImmutable storage, ContainerStorageImmutable currentStorage, bool forceUpdate)
        {
            if (storage == null)
            {
                storage = currentStorage.Clone();
            }

            foreach (int id in reinforcedDesignMemberBaseIds)
            {
                Update3DReinforcement(id, storage, currentStorage, forceUpdate);
            }

            return Tuple.Create(storage, new ChangeLogger());
        }

        /// <summary>
        /// Brings the stored reinforcement of one reinforced design member in line with its
        /// reinforced section. Bar groups become single-rebar groups with straight shapes along the
        /// member, and stirrups become stirrup groups with section-shaped rebar and patterns.
        /// Groups of this section that no longer exist are removed together with their stored
        /// items. When no reinforced member has the id, storage is returned unchanged with an empty
        /// log.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(int reinforcedDesignMemberId, ContainerStorageImmutable storage, ContainerStorageImmutable currentStorage, bool forceUpdate)
        {
            if (storage == null)
            {
                storage = currentStorage.Clone();
            }

            var structureFactory = new StructureItemFactory(storage);
            var reinforcedMembers = storage.GetContainer<IReinforcedDesignMember>();
            IReinforcedDesignMember original;
            reinforcedMembers.TryGetValue(reinforcedDesignMemberId, out original);
            if (original == null)
            {
                return Tuple.Create(storage, new ChangeLogger());
            }

            // Edits go to a clone that keeps the original id, and the clone replaces the stored
            // reinforced member at the end.
            var reinforcedMember = original.Clone() as IReinforcedDesignMember;
            reinforcedMember.Id = reinforcedDesignMemberId;
            var designMember = reinforcedMember.DesignMember;
            // The section comes from the first sub-member, but the length is the sum over all
            // sub-members. Sub-members of 2.5 and 1.5 give 4.0, which sets the straight bar shape
            // length and the stirrup patterns.
            var member = designMember.Members.FirstOrDefault() as IMember1D;
            var memberType = member.MemberType;
            var section = reinforcedMember.GetSection(member);
            var reinforcedSection = section.GetReinforcedSection(member, memberType);

            double memberLength = 0d;
            for (int i = 0; i < designMember.Members.Count; i++)
            {
                memberLength += (designMember.Members[i] as IMember1D).Geometry.Length;
            }

            var processedGroups = new List<int>();
            // Only groups belonging to this section are considered, so groups of other sections
            // are left untouched.
            var singleGroups = reinforcedMember.RebarSingleGroups
                .Where(kv => kv.Value.ReinforcedSection == section)
                .ToDictionary(kv => kv.Key, kv => kv.Value);

            foreach (var barsGroup in reinforcedSection.Reinforcement.BarGroups)
            {
                // Shape and group ids are derived from the section id and the bar group id, so the
                // same bar group maps to the same stored items on every run.
                int shapeId = ReinforcementIdGenerator.GetBarsShapeId(reinforcedSection.Id, barsGroup.Id);
                var shape = GetStraightRebarShape(shapeId, storage, structureFactory, memberLength);
                int groupId = ReinforcementIdGenerator.GetBarsGroupId(reinforcedSection.Id, barsGroup.Id);
                if (singleGroups.ContainsKey(groupId))
                {
                    var bars = new List<int>();
                    var group = singleGroups[groupId];
                    group.Name = string.Format(Page.UpdateDirectory(49177), barsGroup.Id);
                    if (group.Patterns == null)
                    {
                        group.Patterns = new RebarSingleGroupPatternCollection();
                        group.Patterns.Add(new RebarSingleGroupPattern(true, 0d, 1d));
                    }
                    else if (forceUpdate)
                    {
                        var lastPattern = group.Patterns.LastOrDefault();
                        double lastEnd = 0d;
                        if (lastPattern != null)
                        {
                            lastEnd = lastPattern.End;
                        }

                        foreach (var pattern in group.Patterns)
                        {
                            if (!pattern.IsRelative)
                            {
                                pattern.Start = pattern.Start / (lastEnd / memberLength);
                                pattern.End = pattern.End / (lastEnd / memberLength);
                            }
                        }
                    }

                    group.Id = groupId;
                    // A bar whose id is already in the group goes through UpdateRebarSingle, which
                    // may keep the stored rebar. A new bar is always created.
                    foreach (var bar in barsGroup.Bars)
                    {
                        int barId = ReinforcementIdGenerator.GetBarId(reinforcedSection.Id, barsGroup.Id, bar.Id);
                        if (group.Rebars.Any(r => r.Id == barId))
                        {
                            group.AddRebar(UpdateRebarSingle(barId, bar, storage, structureFactory, shape, designMember, forceUpdate), true);
                            bars.Add(barId);
                        }
                        else
                        {
                            var rebar = CreateRebarSingle(barId, bar, storage, structureFactory, shape, designMember);
                            group.AddRebar(rebar, false);
                            bars.Add(barId);
                        }
                    }

                    // Rebars in the group that no longer match a current bar are removed, together
                    // with their selections in every pattern. If the group held bars 1, 2 and 3
                    // and the section now has 1 and 3, bar 2 goes.
                    foreach (int removedId in group.Rebars.Select(r => r.Id).Except(bars).ToList())
                    {
                        group.RemoveRebar(removedId);
                        foreach (var pattern in group.Patterns)
                        {
                            var selection = pattern.Selection.FirstOrDefault(s => s.RebarId == removedId);
                            if (selection != null)
                            {
                                pattern.Selection.Remove(selection);
                            }
                        }
                    }

                    processedGroups.Add(groupId);
                }
                else
                {
                    var newGroup = new RebarSingleGroup(section);
                    newGroup.Name = string.Format(Page.UpdateDirectory(49177), barsGroup.Id);
                    newGroup.Id = groupId;
                    newGroup.Patterns = new RebarSingleGroupPatternCollection();
                    newGroup.Patterns.Add(new RebarSingleGroupPattern(true, 0d, 1d));
                    reinforcedMember.AddRebarSingleGroup(groupId, newGroup, false);
                    foreach (var bar in barsGroup.Bars)
                    {
                        int barId = ReinforcementIdGenerator.GetBarId(reinforcedSection.Id, barsGroup.Id, bar.Id);
                        var rebar = CreateRebarSingle(barId, bar, storage, structureFactory, shape, designMember);
                        newGroup.AddRebar(rebar, false);
                    }
                }
            }

            // Groups of this section whose bar group disappeared lose all their rebars. Every
            // rebar of a group was given the same shape above, so the id of the last rebar visited
            // is enough to remove the shared shape.
            foreach (int groupId in singleGroups.Select(kv => kv.Key).Except(processedGroups))
            {
                var group = reinforcedMember.GetRebarSingleGroup(groupId);
                int shapeId = 0;
                foreach (var rebar in group.Rebars)
                {
                    shapeId = rebar.Shape.Id;
                    RemoveRebarSingle(rebar.Id, storage);
                }

                reinforcedMember.RemoveRebarSingleGroup(groupId);
                if (shapeId > 0)
                {
                    RemoveRebarShape(shapeId, storage);
                }
            }

            var processedStirrupGroups = new List<int>();
            var stirrupGroups = reinforcedMember.RebarStirrupGroups
                .Where(kv => kv.Value.ReinforcedSection == section)
                .ToDictionary(kv => kv.Key, kv => kv.Value);
            // Each stirrup after the first adds half its diameter before its shape is built, and
            // half after. The shape call may also change the offset through ref. With diameters of
            // 0.008 and 0.010 and no change from the shape call, the offsets run 0, then 0.004,
            // 0.009 and 0.014.
            double stirrupOffset = 0d;
            int stirrupCount = 0;

            foreach (var stirrup in reinforcedSection.StirrupReinforcement.Stirrups)
            {
                int stirrupGroupId = ReinforcementIdGenerator.GetStirrupGroupId(reinforcedSection.Id, stirrup.Id);
                if (stirrupCount > 0)
                {
                    stirrupOffset += 0.5 * stirrup.Diameter;
                }

                int stirrupShapeId = ReinforcementIdGenerator.GetStirrupShapeId(reinforcedSection.Id, stirrup.Id);
                var shape = CreateStirrupShape(stirrupShapeId, storage, structureFactory, reinforcedSection, stirrup, ref stirrupOffset);
                stirrupOffset += 0.5 * stirrup.Diameter;

                IRebarStirrupGroup stirrupGroup = null;
                if (stirrupGroups.ContainsKey(stirrupGroupId))
                {
                    stirrupGroup = stirrupGroups[stirrupGroupId];
                    // An existing group re-reads the patterns stored under its pattern name for
                    // the current length. When the library returns none, UpdateRebarStirrups
                    // builds a single default pattern.
                    var patterns = StirrupPatternLibrary.GetPatterns((stirrupGroup as RebarStirrupGroup).PatternName, memberLength);
                    (stirrupGroup as RebarStirrupGroup).Stirrups = UpdateRebarStirrups(stirrupGroupId, stirrup, storage, structureFactory, shape, designMember, memberLength, patterns, forceUpdate);
                }
                else
                {
                    string patternName;
                    // A new group gets its pattern name from the stirrup spacing, and the name is
                    // stored on the group for later updates.
                    stirrupGroup = new RebarStirrupGroup(CreateRebarStirrups(stirrupGroupId, stirrup, storage, structureFactory, shape, designMember, memberLength, out patternName), section);
                    stirrupGroup.PatternName = patternName;
                    reinforcedMember.AddRebarStirrupGroup(stirrupGroupId, stirrupGroup, false);
                }

                stirrupGroup.Name = string.Format(Page.UpdateDirectory(49188), stirrup.Id);
                stirrupGroup.Id = stirrupGroupId;
                stirrupCount++;
                processedStirrupGroups.Add(stirrupGroupId);
            }

            // The query is evaluated here, after all current stirrups have been added to the
            // processed list.
            var removedStirrupGroups = reinforcedMember.RebarStirrupGroups
                .Where(kv => kv.Value.ReinforcedSection == section)
                .Select(kv => kv.Key)
                .Except(processedStirrupGroups)
                .ToList();
            foreach (int stirrupGroupId in removedStirrupGroups)
            {
                reinforcedMember.RemoveRebarStirrupGroup(stirrupGroupId);
                RemoveRebarStirrups(stirrupGroupId, storage);
                RemoveStirrupShape(stirrupGroupId, storage);
            }

            reinforcedMembers.Update(reinforcedMember, reinforcedMember.Id);
            var changeLogger = new ChangeLogger();
            changeLogger.Add(new ObjectDiff(reinforcedMember.Id, reinforcedMember.GetType(), ""));
            return Tuple.Create(storage, changeLogger);
        }

        /// <summary>
        /// Reuses the stored shape when it is a single straight segment from the origin to (length,
        /// 0, 0) with no bend radii, within a tolerance of 1e-6. Otherwise the shape is removed and
        /// a new straight shape of that length is built under the same id.
        /// </summary>
        private IRebarShape GetStraightRebarShape(int shapeId, ContainerStorageImmutable storage, StructureItemFactory factory, double length)
        {
            IRebarShape shape = null;
            var shapes = storage.GetContainer<IRebarShape>();
            shapes.TryGetValue(shapeId, out shape);
            if (shape != null)
            {
                var line = shape.Geometry;
                if (line != null && line.Segments.Count() == 1)
                {
                    var start = line.StartPoint;
                    if (start.IsEqual(new Point3D(0d, 0d, 0d), 1e-06) && start.BendRadius.IsZero(1e-06))
                    {
                        var end = line.Segments.Last().EndPoint;
                        if (end.IsEqual(new Point3D(length, 0d, 0d), 1e-06) && end.BendRadius.IsZero(1e-06))
                        {
                            return shape;
                        }
                    }
                }

                shapes.Remove(shapeId);
            }

            shape = factory.CreateRebarShape(shapeId);
            shape.Id = shapeId;
            var polyLine = new RebarPolyLine3D();
            polyLine.StartPoint = new RebarPoint3D(0d, 0d, 0d);
            polyLine.AddSegment(new RebarLineSegment3D(new RebarPoint3D(length, 0d, 0d)));
            shape.Geometry = polyLine;
            return shape;
        }

        private void RemoveRebarShape(int shapeId, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarShape>().Remove(shapeId);
        }

        /// <summary>
        /// Always replaces any stored rebar with this id. The bar's section position (X, Y) becomes
        /// (0, X, Y), so a bar at (0.05, -0.2) sits at (0, 0.05, -0.2).
        /// </summary>
        private IRebarSingle CreateRebarSingle(int rebarId, IReinfBarBase bar, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember designMember)
        {
            IRebarSingle rebar = null;
            var rebars = storage.GetContainer<IRebarSingle>();
            if (rebars.TryGetValue(rebarId, out rebar))
            {
                rebars.Remove(rebarId);
            }

            rebar = factory.CreateRebarSingle(rebarId);
            rebar.Id = rebarId;
            rebar.Diameter = bar.Diameter;
            rebar.Material = bar.Material as IMatReinforcement;
            var position = bar.Position;
            rebar.Position = new Vector3D(0d, position.X, bar.Position.Y);
            rebar.Rotation = 0d;
            rebar.Shape = shape;
            rebar.DesignMember = designMember;
            return rebar;
        }

        /// <summary>
        /// The stored rebar is kept only when all of these hold: the update is not forced,
        /// diameter, material id, position, zero rotation and shape id match, and it belongs to the
        /// same design member. Otherwise it is rebuilt exactly as CreateRebarSingle does. A bar
        /// without material always leads to a rebuild.
        /// </summary>
        private IRebarSingle UpdateRebarSingle(int rebarId, IReinfBarBase bar, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember designMember, bool forceUpdate)
        {
            IRebarSingle rebar = null;
            var rebars = storage.GetContainer<IRebarSingle>();
            if (rebars.TryGetValue(rebarId, out rebar))
            {
                if (!forceUpdate
                    && rebar.Diameter.IsEqual(bar.Diameter, 1e-06)
                    && bar.Material != null
                    && rebar.Material.Id == bar.Material.Id
                    && rebar.Position.IsEqual(new Vector3D(0d, bar.Position.X, bar.Position.Y), 1e-06)
                    && rebar.Rotation.IsEqual(0d, 1e-08)
                    && rebar.Shape.Id == shape.Id)
                {
                    var owner = rebar.DesignMemberReference.Element as IDesignMember;
                    if (owner != null && owner.Id == designMember.Id)
                    {
                        return rebar;
                    }
                }

                rebars.Remove(rebarId);
            }

            rebar = factory.CreateRebarSingle(rebarId);
            rebar.Id = rebarId;
            rebar.Diameter = bar.Diameter;
            rebar.Material = bar.Material as IMatReinforcement;
            var position = bar.Position;
            rebar.Position = new Vector3D(0d, position.X, bar.Position.Y);
            rebar.Rotation = 0d;
            rebar.Shape = shape;
            rebar.DesignMember = designMember;
            return rebar;
        }

        private void RemoveRebarSingle(int rebarId, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarSingle>().Remove(rebarId);
        }

        /// <summary>
        /// A null polyline never compares equal, not even to another null. Otherwise the count, the
        /// start point and its bend radius, and each segment end and its radius must match within
        /// 1e-6.
        /// </summary>
        private bool PolyLinesEqual(IRebarPolyLine3D first, IRebarPolyLine3D second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            if (first.Count != second.Count)
            {
                return false;
            }

            if (!first.StartPoint.BendRadius.IsEqual(second.StartPoint.BendRadius, 1e-06))
            {
                return false;
            }

            if (!first.StartPoint.IsEqual(second.StartPoint, 1e-06))
            {
                return false;
            }

            for (int i = 0; i < first.Count; i++)
            {
                if (!first[i].EndPoint.BendRadius.IsEqual(second[i].EndPoint.BendRadius, 1e-06))
                {
                    return false;
                }

                if (!first[i].EndPoint.IsEqual(second[i].EndPoint, 1e-06))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hooks that are not IRebarHookBend reach HooksEqual as null, so two such hooks count as
        /// equal.
        /// </summary>
        private bool ShapesEqual(IRebarShape first, IRebarShape second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            if (!PolyLinesEqual(first.Geometry, second.Geometry))
            {
                return false;
            }

            if (!HooksEqual(first.StartHook as IRebarHookBend, second.StartHook as IRebarHookBend))
            {
                return false;
            }

            if (!HooksEqual(first.EndHook as IRebarHookBend, second.EndHook as IRebarHookBend))
            {
                return false;
            }

            return true;
        }

        private bool HooksEqual(IRebarHookBend first, IRebarHookBend second)
        {
            if (first == null && second == null)
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            if (first.Type == second.Type
                && first.Angle.IsEqual(second.Angle, 1e-06)
                && first.Length.IsEqual(second.Length, 1e-06)
                && first.Radius.IsEqual(second.Radius, 1e-06)
                && first.Offset.IsEqual(second.Offset, 1e-06))
            {
                return first.Direction.IsEqual(second.Direction, 1e-06);
            }

            return false;
        }

        /// <summary>
        /// Builds a stirrup shape from the section outline, adds bent hooks at both ends when the
        /// polyline has segments, and places the shape along the member's x axis at the running
        /// offset. A stored shape with this id is reused when it matches the new one.
        /// </summary>
        private IRebarShape CreateStirrupShape(int shapeId, ContainerStorageImmutable storage, StructureItemFactory factory, IReinforcedSection reinforcedSection, IOneStirrup stirrup, ref double offset)
        {
            IPolyLine2D outline;
            IList<double> radii;
            IRebarPolyLine3D polyLine = CreateStirrupPolyLine(reinforcedSection, stirrup, out outline, out radii);
            var shape = new RebarShape();
            shape.Id = shapeId;
            // With no mandrel radius, the bend radius falls back to 2.5·d for d ≤ 0.016 and 4·d
            // above that. So d 0.010 gives 0.025, and d 0.020 gives 0.080.
            double bendRadius = stirrup.MandrelFactor * stirrup.Diameter;

            if (polyLine.Segments.Any())
            {
                // The outline is discretized in 5-degree steps with no length limit, and the
                // result is used to test whether the outline is closed.
                var discretization = new GeomTools2D.DiscretizationParam();
                discretization.DiscretizationAngle = 5d;
                discretization.LengthOfSegment = double.MaxValue;
                discretization.NumberOfTiles = 1;
                var polygon = GeomTools2D.Discretize(outline, discretization);
                bool isClosed = polygon.IsClosed;

                double radiusValue;
                if (!bendRadius.IsZero(1e-06))
                {
                    radiusValue = bendRadius;
                }
                else
                {
                    double factor = stirrup.Diameter.IsLesserOrEqual(0.016, 1e-06) ? 2.5 : 4d;
                    radiusValue = factor * stirrup.Diameter;
                }

                bendRadius = radiusValue;
                double radius = radiusValue;
                // A radius given for the first vertex of the outline overrides the bend radius for
                // the start hook.
                if (radii != null && radii.Count > 0)
                {
                    radius = radii[0];
                }

                // Hook length is 5·d plus a quarter arc of the radius. d 0.01 with a radius of
                // 0.025 gives 0.05 + 0.0393 = 0.0893.
                double hookLength = 5d * stirrup.Diameter + radius * Math.PI / 2d;
                System.Windows.Point point = outline.StartPoint.ToPoint();
                // The start direction is the tangent at the start of the first segment. The end
                // direction is the reversed tangent at the end of the last segment, evaluated from
                // that segment's own start point.
                System.Windows.Vector startDirection = outline.Segments[0].GetTangent(ref point, 0d);
                if (outline.Segments.Count > 1)
                {
                    point = outline.Segments[outline.Segments.Count - 2].EndPoint.ToPoint();
                }

                System.Windows.Vector endDirection = System.Windows.Vector.Multiply(outline.Segments[outline.Segments.Count - 1].GetTangent(ref point, 1d), -1d);
                double hookAngle = 90d;
                double hookOffset = 0d;
                // A closed outline bends the hook to 180 minus the angle between the end
                // directions, but never below 90. An angle of 60 gives 120, and 120 gives 90. Open
                // outlines use 180.
                if (isClosed)
                {
                    double angle = Math.Abs(System.Windows.Vector.AngleBetween(startDirection, endDirection));
                    // The offset is computed while hookAngle is still 90, before the Math.Max
                    // below replaces it.
                    hookOffset = GetHookOffset(hookAngle, angle);
                    hookAngle = Math.Max(180d - angle, hookAngle);
                }
                else
                {
                    hookAngle = 180d;
                }

                // The 2D direction (X, Y) is mapped to (0, X, Y), the same section plane used for
                // rebar positions.
                shape.StartHook = new RebarHookBend(new Vector3D(0d, endDirection.X, endDirection.Y), 0d, hookOffset, hookLength, hookAngle, radius);

                radius = bendRadius;
                // The end hook takes the radius stored after the last segment when the list is
                // long enough, and otherwise the bend radius.
                if (radii != null && radii.Count > outline.Segments.Count)
                {
                    radius = radii[outline.Segments.Count];
                }

                hookLength = 5d * stirrup.Diameter + radius * Math.PI / 2d;
                shape.EndHook = new RebarHookBend(new Vector3D(0d, startDirection.X, startDirection.Y), 0d, hookOffset, hookLength, hookAngle, radius);
            }

            bool hasHooks = shape.StartHook != null || shape.EndHook != null;
            var direction = new Vector3D(1d, 0d, 0d);
            polyLine = RebarShapeTools.ArrangeStirrup(polyLine, hasHooks, stirrup.Diameter, direction, ref offset);
            shape.Geometry = polyLine;

            // An equal stored shape is returned unchanged. A different one is removed, and the new
            // shape is added under the same id.
            IRebarShape existing = null;
            var shapes = storage.GetContainer<IRebarShape>();
            shapes.TryGetValue(shapeId, out existing);
            if (existing != null)
            {
                if (ShapesEqual(existing, shape))
                {
                    return existing;
                }

                shapes.Remove(shapeId);
            }

            shapes.Add(shape, shapeId);
            return shape;
        }

        /// <summary>
        /// For angles below 90, increments starting at 0.000375 are summed over (hookAngle - angle)
        /// steps and the sum is negated. Angle 60 with hookAngle 90 gives 30 steps and -0.012718.
        /// For angles from 90 to 180, increments starting at 0.00025 are summed from step 90 up to
        /// the angle. Angle 100 gives 0.0025, and 180 gives 0.01775.
        /// </summary>
        private double GetHookOffset(double hookAngle, double angle)
        {
            double result = 0d;
            if (angle.IsLesser(90d, 0.0001))
            {
                int steps = (int)(hookAngle - angle);
                double increment = 0.000375;
                for (int i = 1; i < steps + 1; i++)
                {
                    increment = ScaleAcuteIncrement(i, increment);
                    result += increment;
                }

                result *= -1d;
            }

            if (angle.IsGreaterOrEqual(90d, 0.0001))
            {
                if (angle.IsLesserOrEqual(180d, 0.0001))
                {
                    int limit = (int)angle;
                    double increment = 0.00025;
                    for (int i = 90; i < limit; i++)
                    {
                        increment = ScaleObtuseIncrement(i, increment);
                        result += increment;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces any stored stirrups with this id. The pattern name is formatted from the
        /// spacing times 1000, so 0.15 becomes 150. When the library has no patterns for that name,
        /// one absolute pattern runs from half the spacing to length minus half the spacing:
        /// spacing 0.2 over 4.0 gives 0.1 to 3.9.
        /// </summary>
        private IRebarStirrups CreateRebarStirrups(int stirrupsId, IOneStirrup stirrup, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember designMember, double length, out string patternName)
        {
            IRebarStirrups stirrups = null;
            var container = storage.GetContainer<IRebarStirrups>();
            if (container.TryGetValue(stirrupsId, out stirrups))
            {
                container.Remove(stirrupsId);
            }

            stirrups = factory.CreateRebarStirrups(stirrupsId);
            stirrups.Diameter = stirrup.Diameter;
            stirrups.Material = stirrup.Material;
            stirrups.ShearCheck = stirrup.ShearCheck;
            stirrups.TorsionCheck = stirrup.TorsionCheck;
            stirrups.Shape = shape;
            stirrups.DesignMember = designMember;
            double distance = stirrup.Distance * 1000d;
            patternName = string.Format(Page.UpdateDirectory(26410), distance);
            var patterns = StirrupPatternLibrary.GetPatterns(patternName, length);
            stirrups.Patterns.Clear();
            if (patterns == null)
            {
                var pattern = new RebarStirrupPattern();
                pattern.Offset = new Vector3D(0d, 0d, 0d);
                pattern.Distance = stirrup.Distance;
                pattern.Start = stirrup.Distance / 2d;
                pattern.End = length - stirrup.Distance / 2d;
                pattern.IsRelative = false;
                pattern.IsEnabled = true;
                stirrups.Patterns.Add(pattern);
            }
            else
            {
                foreach (var pattern in patterns)
                {
                    stirrups.Patterns.Add(pattern);
                }
            }

            stirrups.DesignMember = designMember;
            return stirrups;
        }

        /// <summary>
        /// Uses the same keep-or-rebuild rule as UpdateRebarSingle, comparing diameter, material,
        /// shear and torsion flags, shape id and owner. A rebuild takes the given patterns, or the
        /// default spaced pattern when there are none.
        /// </summary>
        private IRebarStirrups UpdateRebarStirrups(int stirrupsId, IOneStirrup stirrup, ContainerStorageImmutable storage, StructureItemFactory factory, IRebarShape shape, IDesignMember designMember, double length, IList<IRebarStirrupPattern> patterns, bool forceUpdate)
        {
            IRebarStirrups stirrups = null;
            var container = storage.GetContainer<IRebarStirrups>();
            IRebarStirrupPatternCollection patternCollection;
            if (container.TryGetValue(stirrupsId, out stirrups))
            {
                if (!forceUpdate
                    && stirrups.Diameter.IsEqual(stirrup.Diameter, 1e-06)
                    && stirrup.Material != null
                    && stirrups.Material.Id == stirrup.Material.Id
                    && stirrups.ShearCheck == stirrup.ShearCheck
                    && stirrups.TorsionCheck == stirrup.TorsionCheck
                    && stirrups.Shape.Id == shape.Id)
                {
                    var owner = stirrups.DesignMemberReference.Element as IDesignMember;
                    if (owner != null && owner.Id == designMember.Id)
                    {
                        return stirrups;
                    }
                }

                container.Remove(stirrupsId);
            }

            patternCollection = null;
            if (patterns == null)
            {
                var pattern = new RebarStirrupPattern();
                pattern.Offset = new Vector3D(0d, 0d, 0d);
                pattern.Distance = stirrup.Distance;
                pattern.Start = stirrup.Distance / 2d;
                pattern.End = length - stirrup.Distance / 2d;
                pattern.IsRelative = false;
                pattern.IsEnabled = true;
                patternCollection = new RebarStirrupPatternCollection();
                patternCollection.Add(pattern);
            }
            else
            {
                patternCollection = new RebarStirrupPatternCollection();
                foreach (var pattern in patterns)
                {
                    patternCollection.Add(pattern);
                }
            }

            stirrups = factory.CreateRebarStirrups(stirrupsId);
            stirrups.Diameter = stirrup.Diameter;
            stirrups.Material = stirrup.Material;
            stirrups.ShearCheck = stirrup.ShearCheck;
            stirrups.TorsionCheck = stirrup.TorsionCheck;
            stirrups.Shape = shape;
            stirrups.DesignMember = designMember;
            stirrups.Patterns.Clear();
            stirrups.Patterns.AddRange(patternCollection.Patterns);
            return stirrups;
        }

        /// <summary>
        /// Stores a clone of the stirrups with its patterns replaced. It returns the stored object
        /// as it was before the update, or null when the id is missing.
        /// </summary>
        private IRebarStirrups UpdateStirrupPatterns(int stirrupsId, ContainerStorageImmutable storage, IRebarStirrupPatternCollection patterns)
        {
            IRebarStirrups original = null;
            var container = storage.GetContainer<IRebarStirrups>();
            if (!container.TryGetValue(stirrupsId, out original))
            {
                return null;
            }

            var stirrups = original.Clone() as IRebarStirrups;
            stirrups.Id = original.Id;
            stirrups.DesignMember = original.DesignMemberReference.Element;
            stirrups.Patterns.Clear();
            stirrups.Patterns.AddRange(patterns.Patterns);
            container.Update(stirrups, stirrups.Id);
            return original;
        }

        private void RemoveRebarStirrups(int stirrupsId, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarStirrups>().Remove(stirrupsId);
        }

        private void RemoveStirrupShape(int shapeId, ContainerStorageImmutable storage)
        {
            storage.GetContainer<IRebarShape>().Remove(shapeId);
        }

        /// <summary>
        /// Removes the stored rebars and stirrups of the reinforced member, then the member itself,
        /// then every shape those items used. The set removes a shape shared by several rebars only
        /// once. Nothing changes when the container or the member is missing.
        /// </summary>
        private void RemoveReinforcement(int reinforcedDesignMemberId, ContainerStorageImmutable storage)
        {
            IContainer<IReinforcedDesignMember> reinforcedMembers;
            IReinforcedDesignMember reinforcedMember = null;
            IRebarSingle storedRebar = null;
            IRebarStirrups storedStirrups = null;
            if (storage.TryGetContainer(out reinforcedMembers) && reinforcedMembers.TryGetValue(reinforcedDesignMemberId, out reinforcedMember))
            {
                var shapeIds = new HashSet<int>();
                var rebars = storage.GetContainer<IRebarSingle>();
                var stirrups = storage.GetContainer<IRebarStirrups>();
                var shapes = storage.GetContainer<IRebarShape>();

                foreach (var group in reinforcedMember.RebarSingleGroups)
                {
                    foreach (var rebar in group.Value.Rebars)
                    {
                        if (rebars.TryGetValue(rebar.Id, out storedRebar))
                        {
                            shapeIds.Add(storedRebar.Shape.Id);
                            rebars.Remove(rebar.Id);
                        }
                    }
                }

                foreach (var group in reinforcedMember.RebarStirrupGroups)
                {
                    if (stirrups.TryGetValue(group.Value.Id, out storedStirrups))
                    {
                        shapeIds.Add(storedStirrups.Shape.Id);
                        stirrups.Remove(group.Value.Id);
                    }
                }

                reinforcedMembers.Remove(reinforcedDesignMemberId);
                foreach (int shapeId in shapeIds)
                {
                    shapes.Remove(shapeId);
                }
            }
        }

        /// <summary>
        /// Merges seven containers from storageFromRcs into a clone. When nothing changed, it calls
        /// Restore on the current storage's parent and returns a null storage. Null inputs also
        /// give a null storage with an empty log.
        /// </summary>
        public Tuple<ContainerStorageImmutable, ChangeLogger> UpdateStorageFromRcs(ContainerStorageImmutable currentStorage, ContainerStorageImmutable storageFromRcs)
        {
            bool changed = false;
            var changeLogger = new ChangeLogger();
            if (currentStorage == null || storageFromRcs == null)
            {
                return Tuple.Create<ContainerStorageImmutable, ChangeLogger>(null, changeLogger);
            }

            var storage = currentStorage.Clone();
            // The non-short-circuit |= evaluates each UpdateContainer call, so later containers
            // are merged even after an earlier one reported a change.
            changed |= UpdateContainer(storageFromRcs.GetContainer<IProjectDataConcrete>(), storage.GetContainer<IProjectDataConcrete>(), changeLogger);
            changed |= UpdateContainer(storageFromRcs.GetContainer<ICalculationSetup>(), storage.GetContainer<ICalculationSetup>(), changeLogger);
            changed |= UpdateContainer(storageFromRcs.GetContainer<ICheckMember>(), storage.GetContainer<ICheckMember>(), changeLogger);
            changed |= UpdateContainer(storageFromRcs.GetContainer<ISectionDocumentSetting>(), storage.GetContainer<ISectionDocumentSetting>(), changeLogger);
            changed |= UpdateContainer(storageFromRcs.GetContainer<IMaterial>(), storage.GetContainer<IMaterial>(), changeLogger);
            changed |= UpdateContainer(storageFromRcs.GetContainer<IMatReinforcement>(), storage.GetContainer<IMatReinforcement>(), changeLogger);
            changed |= UpdateContainer(storageFromRcs.GetContainer<IMemberData>(), storage.GetContainer<IMemberData>(), changeLogger);
            if (!changed)
            {
                currentStorage.Parent.Restore(currentStorage);
                storage = null;
            }

            return Tuple.Create(storage, changeLogger);
        }

        /// <summary>
        /// Multiples of 10 below 30 scale by 1.1, multiples of 10 from 30 to 59 by 1.5, and
        /// multiples of 5 from 60 to 89 by 1.7. The caller feeds the result back in, so the scaling
        /// compounds.
        /// </summary>
        internal static double ScaleAcuteIncrement(int step, double increment)
        {
            if (step > 0 && step < 30)
            {
                if (step % 10 == 0)
                {
                    return increment * 1.1;
                }
            }

            if (step >= 30 && step < 60 && step % 10 == 0)
            {
                return increment * 1.5;
            }

            if (step >= 60 && step < 90 && step % 5 == 0)
            {
                return increment * 1.7;
            }

            return increment;
        }

        /// <summary>
        /// Within the 90 to 179 range used by GetHookOffset, only step 125 (scale 0.9) and step 150
        /// (scale 0.5) change the increment.
        /// </summary>
        internal static double ScaleObtuseIncrement(int step, double increment)
        {
            if (step % 125 == 0)
            {
                return increment * 0.9;
            }

            if (step % 150 == 0)
            {
                return increment * 0.5;
            }

            return increment;
        }
    }
}
