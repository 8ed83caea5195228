/*
 * Builds connection descriptors from a structural model's containers and expands them into
 * per-element detail on request. The constructor that takes service input scans every connection
 * point, resolves its node, and builds a light descriptor listing the attached design members.
 * During that scan it also prunes the model: it deletes connected members that have no usable
 * design member and removes connection points whose node cannot be resolved.
 * GetConnectionDescriptor looks up a light descriptor by connection id and hands it to
 * CreateDetailedConDescriptor, which calls GetConnectedElements1D for each design member to find
 * the 1D elements meeting the node. The other constructor takes prebuilt light descriptors and
 * leaves StructModel null, so no check members are looked up.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.Material;

using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Tools;


using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.BimToConnections.Service
{
    public class ConDescriptorProviderSM : IConDescriptorProvider
    {
        private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("bimtoconnections.condescriptorprovider", PrideZa.Diagnostics.LoggerCreationOptions.None);

		private IContainerStorage ContStorage { get; set; }
        private IStructuralModel StructModel { get; set; }
		/// <summary>
		/// Light descriptors keyed by connection point id; every lookup in GetConnectionDescriptor
		/// goes through this map.
		/// </summary>
		private Dictionary<int, ConnectionDescriptor> lightElementDescriptorDict;

        private IServiceInputParam serviceInputParam;

		public ConDescriptorProviderSM(IServiceInputParam serviceInputParam)
		{
			this.serviceInputParam = serviceInputParam;
			StructModel = serviceInputParam.StructuralModel;
			ContStorage = serviceInputParam.StructuralModel.ContainerStorage;
			// The scan runs inside the constructor, so creating this provider already edits the
			// container storage.
			lightElementDescriptorDict = CreateConnectionsDataFromSM();			
			if (!lightElementDescriptorDict.Any())
			{
				ideaLogger.LogDebug("Passed structural model doesn't include any connection");
			}
		}
		public ConDescriptorProviderSM(IContainerStorage containerStorage, IEnumerable<ConnectionDescriptor> lightConnectionDescriptors)
		{
			this.ContStorage = containerStorage;

			// ToDictionary throws if two descriptors share a ConnectionPointId.
			this.lightElementDescriptorDict = lightConnectionDescriptors.ToDictionary(t => t.ConnectionPointId, t => t);

		}
		/// <summary>
		/// Returns true or throws; an unknown id raises InvalidOperationException instead of
		/// returning false. The detailed descriptor is rebuilt on every call from the stored light
		/// one.
		/// </summary>
		public bool GetConnectionDescriptor(int connectionId, out ConnectionDescriptor conDescriptor, out string connectionName)
		{
			ideaLogger.LogDebug($"GetConnectionDescriptor started for connectionId = {connectionId}");

			if (!lightElementDescriptorDict.TryGetValue(connectionId, out ConnectionDescriptor lightConDescriptor))
			{
                ideaLogger.LogDebug($"Missing connection descriptor for connection id = '{connectionId}'");
				throw new InvalidOperationException($"Can not create connection id = '{connectionId}'");
			}
			conDescriptor = CreateDetailedConDescriptor(lightConDescriptor);
			connectionName = lightConDescriptor.ConnectionName;

			// Only non-empty OriginalModelId values are copied to the detailed design member with
			// the same Id; design members without a match are left unchanged.
			foreach (ConnectedDesignMemeber lightDmDesc in lightConDescriptor.DesignMembers)
			{
				if (!string.IsNullOrEmpty(lightDmDesc.OriginalModelId))
				{
					var detailedDmDesc = conDescriptor.DesignMembers.FirstOrDefault(dm => dm.Id == lightDmDesc.Id);
					if (detailedDmDesc != null)
					{
						detailedDmDesc.OriginalModelId = lightDmDesc.OriginalModelId;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A connected member is listed only if its design member id is in memContContent and that
		/// design member has at least one member. The result can therefore list fewer members than
		/// the connection point, and CreateConnectionsDataFromSM relies on comparing the two
		/// counts.
		/// </summary>
		public static ConnectionDescriptor CreateLightConDescriptor(IReadOnlyDictionary<int, IDesignMember> memContContent, IConnectionPoint cpt, IPoint3D node)
		{
			ConnectionDescriptor conDescriptor = new ConnectionDescriptor();

            conDescriptor.Node = node;
			conDescriptor.NodeName = ((IModelItem)node).Name;
			// An unnamed connection point falls back to its node's id, e.g. node 17 gives the name
			// "17".
			conDescriptor.ConnectionName = string.IsNullOrEmpty(((IModelItem)cpt).Name) ? ((IModelItem)node).Id.ToString() : ((IModelItem)cpt).Name;
			if (cpt.ConnectedMembers != null)
			{
				foreach (IConnectedMember connectedMember in cpt.ConnectedMembers)
				{
					if (memContContent.TryGetValue(connectedMember.DesignMember.Id, out var dmElem))
					{
						if (dmElem.Members.Any())
						{
							ConnectedDesignMemeber connectedDesignMemeber = new ConnectedDesignMemeber();
							connectedDesignMemeber.DesignMemberId = dmElem.Id;
							connectedDesignMemeber.DesignMemberName = dmElem.Name;
							connectedDesignMemeber.IsContinuos = connectedMember.IsContinuous;
							connectedDesignMemeber.IsBearingMember = connectedMember.BearingMember;
							connectedDesignMemeber.OriginalModelId = connectedMember.OriginalModelId;
							conDescriptor.DesignMembers.Add(connectedDesignMemeber);
						}

					}
				}
			}
			return conDescriptor;
		}

		/// <summary>
		/// The connection point, IPoint3D and IDesignMember containers are required; a missing one
		/// returns an empty map, and the constructor then logs that no connections exist.
		/// </summary>
		private Dictionary<int, ConnectionDescriptor> CreateConnectionsDataFromSM()
		{
			Dictionary<int, ConnectionDescriptor> dictionary = new Dictionary<int, ConnectionDescriptor>();

			IContainer<IConnectionPoint> connectioContainer;
			if (!ContStorage.TryGetContainer<IConnectionPoint>(out connectioContainer))
			{
				string logErr = "Structural model doesn't include any connections - missing container IConnectionPoint";
				ideaLogger.LogDebug(logErr);
				return dictionary;
			}
			IContainer<IPoint3D> point3DContainer;
			if (!ContStorage.TryGetContainer<IPoint3D>(out point3DContainer))
			{
				string logErr = "Structural model doesn't include any connections - missing container IPoint3D";
				ideaLogger.LogDebug(logErr);
				return dictionary;
			}
			// This container is optional; when it is absent, pointContainer stays null and every
			// connection on a point-on-line node is dropped below.
			ContStorage.TryGetContainer<IPointOnLine>(out var pointOnLineContainer);
			IContainer<IDesignMember> dmContainer;
			if (!ContStorage.TryGetContainer<IDesignMember>(out dmContainer))
			{
				string logErr = "Structural model doesn't include any connections - missing container IDesignMember";
				ideaLogger.LogDebug(logErr);
				return dictionary;
			}
			IReadOnlyDictionary<int, IDesignMember> memContContent = dmContainer.GetElements();
			// Ids of support geometry points, matched later against each connection node id to set
			// IsSupport.
			List<int> supportNodeIds = new List<int>();
			if (ContStorage.TryGetContainer<IPointSupportNode>(out var supportContainer))
			{
				foreach (IPointSupportNode supportNode in supportContainer)
				{
					supportNodeIds.Add(((IModelItem)supportNode.GeoPoint).Id);
				}
			}
			// Connection points with unresolved nodes are collected here and removed from the
			// container only after the loop ends.
			List<IConnectionPoint> connectionsToRemove = new List<IConnectionPoint>();
			foreach (var cpInfo in connectioContainer.GetElements())
			{
				IConnectionPoint cpt = cpInfo.Value;
				IPoint3D node;
				// A point-on-line node is resolved only in the point-on-line container; any other
				// node is resolved in the IPoint3D container. Failure in either case queues the
				// connection point for removal.
				if (cpt.Node is IPointOnLine)
				{
					if (pointOnLineContainer == null || !pointOnLineContainer.GetElements().TryGetValue(((IModelItem)cpt.Node).Id, out var value))
					{
						connectionsToRemove.Add(cpt);
						continue;
					}
					node = value;
				}
				else if (!point3DContainer.GetElements().TryGetValue(((IModelItem)cpt.Node).Id, out node))
				{
					connectionsToRemove.Add(cpt);
					continue;
				}

                var conDescriptor = CreateLightConDescriptor(memContContent, cpt, node);
				// A count mismatch means some connected members were skipped by
				// CreateLightConDescriptor. For example, 3 connected members with one design
				// member missing gives 2 descriptor entries, and the third is removed from the
				// connection point, which is then marked modified.
				if (cpt.ConnectedMembers != null && cpt.ConnectedMembers.Count != conDescriptor.DesignMembers.Count)
				{
					// Members are gathered first so that ConnectedMembers is not altered while it
					// is being enumerated.
					List<IConnectedMember> membersToRemove = new List<IConnectedMember>();
					foreach (IConnectedMember conMemb in cpt.ConnectedMembers)
					{
						if (!conDescriptor.DesignMembers.Any(x => x.DesignMemberId == conMemb.DesignMember.Id))
						{
							membersToRemove.Add(conMemb);
						}
					}
					foreach (IConnectedMember memberToRemove in membersToRemove)
					{
						cpt.ConnectedMembers.Remove(memberToRemove);
					}
					((IModelItem)cpt).Modify();
				}
                if (supportNodeIds.Contains(((IModelItem)cpt.Node).Id))
				{
					conDescriptor.IsSupport = true;
				}
                // Dictionary.Add throws on a repeated connection point id.
                dictionary.Add(((IModelItem)cpt).Id, conDescriptor);
			}
			foreach (IConnectionPoint connectionToRemove in connectionsToRemove)
			{
				connectioContainer.Remove(connectionToRemove);
			}
			// Refresh runs even when nothing was removed.
			connectioContainer.Refresh();
			ideaLogger.LogInformation($"{dictionary.Count} connection descriptors were created");
			return dictionary;
		}

		/// <summary>
		/// Copies node, name and support flag, then converts each design member into element
		/// descriptors. Returns null if the design member or point container is missing. When no
		/// element meets the node, a continuous member is projected onto its nearest element, and a
		/// non-continuous member is connected at its nearest node with an eccentricity.
		/// </summary>
		public ConnectionDescriptor CreateDetailedConDescriptor(ConnectionDescriptor lightConDescriptor)
		{
			ideaLogger.LogDebug($"CreateDetailedConDescriptor started for connectionId = {lightConDescriptor?.ConnectionPointId}");
			ConnectionDescriptor conDescriptor = new ConnectionDescriptor();
			List<ConnectedElementDescriptor> elementDescriptors = new List<ConnectedElementDescriptor>();
			conDescriptor.Node = lightConDescriptor.Node;
			
			conDescriptor.ConnectionName = lightConDescriptor.ConnectionName;
			conDescriptor.IsSupport = lightConDescriptor.IsSupport;
			if (!ContStorage.TryGetContainer<IDesignMember>(out var dmContainer))
			{
				ideaLogger.LogDebug("CreateDetailedConDescriptor - missing container IDesignMember");
				return null;
			}
			if (!ContStorage.TryGetContainer<IPoint3D>(out var pointContainer))
			{
				ideaLogger.LogDebug("CreateDetailedConDescriptor - missing container IPoint3D");
				return null;
			}
			IPoint3D node = conDescriptor.Node;
			Dictionary<int, ConnectedDesignMemeber> continuousMembers = new Dictionary<int, ConnectedDesignMemeber>();
			// A design member listed twice contributes only once; this also keeps the
			// continuousMembers.Add below free of duplicate keys.
			HashSet<int> processedDmIds = new HashSet<int>();
			foreach (ConnectedDesignMemeber designMember in lightConDescriptor.DesignMembers)
			{
				ideaLogger.LogDebug($"CreateDetailedConDescriptor starting lightDmDesc {designMember.DesignMemberId}, IsContinuos = {designMember.IsContinuos}");
				if (processedDmIds.Contains(designMember.DesignMemberId))
				{
                    ideaLogger.LogDebug( $"CreateDetailedConDescriptor - skipping duplicated DM {designMember.DesignMemberId}");
					continue;
				}
				processedDmIds.Add(designMember.DesignMemberId);
				// If this id is not in the container and GetValue yields null,
				// GetConnectedElements1D throws.
				IDesignMember dmElem = dmContainer.GetValue(designMember.DesignMemberId);
				List<Tuple<int, double>> nodeDistToConPoint = new List<Tuple<int, double>>();
				// isSteel starts true for each design member and can only be cleared by the ref
				// calls or the checks below.
				bool isSteel = true;
				int nodeId = ((IModelItem)conDescriptor.Node).Id;
				List<ConnectedElementDescriptor> connectedElements = GetConnectedElements1D(node, nodeId, dmElem, designMember.IsBearingMember, ref nodeDistToConPoint, ref isSteel);
				if (connectedElements.Count < 1)
				{
					// An empty distance list means the design member has no elements at all, so
					// the geometry is rejected.
					if (nodeDistToConPoint.Count < 1)
					{
						ideaLogger.LogDebug("CreateDetailedConDescriptor - wrong geometry");
						throw new ArgumentException();
					}
					if (designMember.IsContinuos)
					{
						// For each straight element, a plane through the node with the element
						// direction as its normal cuts the line at the foot of the perpendicular
						// from the node. For example, an element from (0,0,0) to (10,0,0) and a
						// node at (4,3,0) give the intersection (4,0,0) at distance 3. The closest
						// such element wins.
						double minDist = double.MaxValue;
						IMember1D nearestMember = null;
						IElement1D nearestElement = null;
						IPoint3D point = new CI.Geometry3D.Point3D();
						Plane3D plane = new Plane3D();
						plane.PointOnPlane = node.ToMediaPoint();
						foreach (IModelItem mem in dmElem.Members)
						{
							if (mem is IMember1D member)
							{
								foreach (IElement1D element in member.Elements1D)
								{
									if (element.LineSegment is ILineSegment3D)
									{
										ILineSegment3D line = (ILineSegment3D)element.LineSegment;
										System.Windows.Media.Media3D.Vector3D vector = line.EndPoint.ToMediaPoint() - line.StartPoint.ToMediaPoint();
										vector.Normalize();
										plane.NormalVector = vector;
										System.Windows.Media.Media3D.Point3D intersection = Plane3DExtensions.GetIntersection(plane,  line);
										double dist = Math.Abs((intersection - plane.PointOnPlane).Length);
										if (GALVENO.Extension.IsLesser(dist, minDist))
										{
											minDist = dist;
											nearestMember = member;
											nearestElement = element;
											GeomOperation.SetPoint(intersection, point);
										}
									}
								}
							}
						}
						// If no element has a straight segment, nearestElement stays null and this
						// design member adds nothing.
						if (nearestElement != null)
						{
							if (!(nearestElement.CrossSectionBegin.Components.Items[0].Material is IMatSteel))
							{
								isSteel = false;
								// A non-steel nearest element ends processing of this member
								// only. This continue moves on to the next design member.
								continue;
							}
							if (!(nearestElement.CrossSectionEnd.Components.Items[0].Material is IMatSteel))
							{
								isSteel = false;
								continue;
							}
							// NodeId -1 marks a projected point that is not a model node. The
							// element is treated as passing through it, with ElementBeforeNode
							// set, IsInside true, the LCS taken at the element start and the
							// element end as OuterPoint.
							ConnectedElementDescriptor nearestDescriptor = new ConnectedElementDescriptor
							{
								Node = point,
								Member1D = nearestMember,
								NodeId = -1
							};
							nearestDescriptor.ElementBeforeNode = nearestElement;
							nearestDescriptor.DesignMemberId = ((dmElem == null) ? (-1) : dmElem.Id);
							nearestDescriptor.DesignMemberName = ((dmElem == null) ? string.Empty : dmElem.Name);
							nearestDescriptor.MemberType = default(Member1DType);
							nearestDescriptor.LCS = nearestElement.GetLcsOnPositionNoRotation(0.0);
							nearestDescriptor.DirVect = nearestDescriptor.LCS.AxisX.ToMediaVector();
							nearestDescriptor.RotationRx = nearestElement.RotationRx;
							nearestDescriptor.IsSteel = isSteel;
							nearestDescriptor.OuterPoint = nearestElement.LineSegment.EndPoint.ToMediaPoint();
							nearestDescriptor.ElementAfterNode = null;
							nearestDescriptor.IsInside = true;
							nearestDescriptor.IsBearingMember = designMember.IsBearingMember;
							elementDescriptors.Add(nearestDescriptor);
						}
					}
					else
					{
						// Distances are sorted ascending, so the closest element end is taken as
						// the substitute node and the search is repeated there. The same distance
						// list is passed again and gains more entries.
						nodeDistToConPoint.Sort(CI.Common.Tools.ComparisonHelper.TupleItem2Comparison );
						IPoint3D point = pointContainer.GetValue(nodeDistToConPoint[0].Item1);
						connectedElements = GetConnectedElements1D(point, nodeDistToConPoint[0].Item1, dmElem, designMember.IsBearingMember, ref nodeDistToConPoint, ref isSteel);
						System.Windows.Media.Media3D.Vector3D vector = point.ToMediaPoint() - node.ToMediaPoint();
						// An offset shorter than 0.0005 is ignored. For example, a node at (0,0,0)
						// and a nearest point at (0,0,0.2) give every found element an
						// eccentricity of (0,0,0.2).
						if (!GALVENO.Extension.IsZero(vector.Length, 0.0005))
						{
							foreach (ConnectedElementDescriptor elementDescriptor in connectedElements)
							{
								elementDescriptor.Eccentricity = vector;
							}
						}
					}
				}
				// A continuous member keeps one or two found descriptors. With more than two, only
				// the first that has elements on both sides of the node is kept, and none if no
				// such descriptor exists. Non-continuous members keep every descriptor found.
				if (designMember.IsContinuos)
				{
                    continuousMembers.Add(designMember.DesignMemberId, designMember);
					if (connectedElements.Count > 0)
					{
						if (connectedElements.Count < 2)
						{
							elementDescriptors.Add(connectedElements[0]);
						}
						else if (connectedElements.Count == 2)
						{
							elementDescriptors.AddRange(connectedElements);
						}
						else
						{
							ConnectedElementDescriptor innerDescriptor = connectedElements.FirstOrDefault((ConnectedElementDescriptor e) => e.ElementAfterNode != null && e.ElementBeforeNode != null);
							if (innerDescriptor != null)
							{
								elementDescriptors.Add(innerDescriptor);
							}
						}
					}
				}
				else
				{
					elementDescriptors.AddRange(connectedElements);
				}
			}
			conDescriptor.Add(elementDescriptors, continuousMembers);
			return conDescriptor;
		}

		/// <summary>
		/// Scans every element of every member of dm. Each element end whose point id equals
		/// connectedPointId produces a descriptor, and each other end adds its id and distance to
		/// nodeDistToConPoint, so the same node id can appear several times. isSteel is shared
		/// through ref and stays false once any cross-section is not steel.
		/// </summary>
		private List<ConnectedElementDescriptor> GetConnectedElements1D(IPoint3D connectionPoint, int connectedPointId, IDesignMember dm, bool isBearingMember, ref List<Tuple<int, double>> nodeDistToConPoint, ref bool isSteel)
		{
			ideaLogger.LogDebug($"GetConnectedElements1D connectionPoint = {connectionPoint.Format(3)}, DM = {dm?.Name} / {dm?.Id}, isBearingMember = {isBearingMember}");
			List<ConnectedElementDescriptor> list = new List<ConnectedElementDescriptor>();
			if (dm == null)
			{
				throw new Exception("DesignMember can not be null in ConDescriptorProviderSM!");
			}
			if (dm.Members == null)
			{
				throw new Exception("Members are null in ConDescriptorProviderSM");
			}
			// The foreach casts each item to IMember1D, so an item of another type throws
			// InvalidCastException.
			foreach (IMember1D member in dm.Members)
			{
				ICheckMember checkMember = null;
				// The check member depends only on dm and is found only when StructModel is set,
				// which happens only with the service-input constructor; otherwise MemberType
				// stays at its default.
				if (dm != null && StructModel != null)
				{
					 checkMember =  MemberDesignGroupTools.GetCheckMember(StructModel, dm);
				}
				ideaLogger.LogTrace($"GetConnectedElements1D processing member {member.Id}");
				int elementCount = member.Elements1D.Count;
				for (int i = 0; i < elementCount; i++)
				{
					IElement1D element = member.Elements1D[i];
					if (!(element.CrossSectionBegin.Components.Items[0].Material is IMatSteel))
					{
						isSteel = false;
					}
					if (!(element.CrossSectionEnd.Components.Items[0].Material is IMatSteel))
					{
						isSteel = false;
					}
					int startPointId = ((IModelItem)element.LineSegment.StartPoint).Id;
					int endPointId = ((IModelItem)element.LineSegment.EndPoint).Id;
					// At a start match the element leaves the node: the LCS is taken at position
					// 0.0 and the far end becomes OuterPoint.
					if (startPointId == connectedPointId)
					{
						ConnectedElementDescriptor startDescriptor = new ConnectedElementDescriptor
						{
							Node = element.LineSegment.StartPoint,
							Member1D = member,
							NodeId = startPointId
						};
						startDescriptor.DesignMemberId = ((dm == null) ? (-1) : dm.Id);
						startDescriptor.DesignMemberName = ((dm == null) ? string.Empty : dm.Name);
						startDescriptor.ElementAfterNode = element;
						startDescriptor.MemberType = ((checkMember == null) ? default(Member1DType) : (checkMember as ICompoundCheckMember1D).MemberType);
						startDescriptor.OuterPoint = element.LineSegment.EndPoint.ToMediaPoint();
						startDescriptor.IsDefinedByLcs = true;
						startDescriptor.LCS = element.GetLcsOnPositionNoRotation(0.0);
						startDescriptor.DirVect = startDescriptor.LCS.AxisX.ToMediaVector();
						startDescriptor.RotationRx = element.RotationRx;
						// isSteel is read at this moment, so descriptors created before a later
						// non-steel element keep true.
						startDescriptor.IsSteel = isSteel;
						startDescriptor.IsBearingMember = isBearingMember;
						ideaLogger.LogTrace($"GetConnectedElements1D  element {element?.Id} {startPointId} - {startPointId} starts in connection point");
						list.Add(startDescriptor);
					}
					else
					{
						double startDistance = Math.Abs(element.LineSegment.StartPoint.Distance(connectionPoint));
						nodeDistToConPoint.Add(new Tuple<int, double>(startPointId,startDistance));

                    }
					// At an end match the element arrives at the node: orientation is reversed,
					// the LCS is taken at position 1.0 and the start point becomes OuterPoint.
					if (endPointId == connectedPointId)
					{
						ConnectedElementDescriptor endDescriptor = new ConnectedElementDescriptor
						{
							Node = element.LineSegment.EndPoint,
							Member1D = member,
							NodeId = endPointId
						};
						endDescriptor.ElementBeforeNode = element;
						endDescriptor.DesignMemberId = ((dm == null) ? (-1) : dm.Id);
						endDescriptor.DesignMemberName = ((dm == null) ? string.Empty : dm.Name);
						endDescriptor.MemberType = ((checkMember == null) ? default(Member1DType) : (checkMember as ICompoundCheckMember1D).MemberType);
						endDescriptor.IsReverseOrientation = true;
						endDescriptor.IsDefinedByLcs = true;
						endDescriptor.LCS = element.GetLcsOnPositionNoRotation(1.0);
						endDescriptor.DirVect = endDescriptor.LCS.AxisX.ToMediaVector();
						endDescriptor.RotationRx = element.RotationRx;
						endDescriptor.IsSteel = isSteel;
						endDescriptor.IsBearingMember = isBearingMember;
						endDescriptor.OuterPoint = element.LineSegment.StartPoint.ToMediaPoint();
						ideaLogger.LogTrace($"GetConnectedElements1D  element {element.Id} ends in connection point");
						// If a following element exists, the node is interior to the member and
						// one descriptor carries both neighbours. The break stops the scan of this
						// member's elements so that the next element's start match is not added as
						// a second descriptor; the remaining members are still scanned.
						if (i + 1 < elementCount)
						{
							endDescriptor.ElementAfterNode = member.Elements1D[i + 1];
							endDescriptor.IsInside = true;
							list.Add(endDescriptor);
							break;
						}
						// The member's last element ends at the node, so this descriptor has no
						// ElementAfterNode.
						list.Add(endDescriptor);
					}
					else
					{
						double endDistance = Math.Abs(element.LineSegment.EndPoint.Distance(connectionPoint));
						ideaLogger.LogTrace($"GetConnectedElements1D  distance of element {element.Id} from connection point {endDistance}");
						nodeDistToConPoint.Add(new Tuple<int, double>(endPointId, endDistance));
                    }
				}
			}
            ideaLogger.LogDebug($"GetConnectedElements1D {list.Count} elements is found");

            return list;
		}
	}
}
